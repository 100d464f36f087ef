/*
 * Each time the object is enabled, its local scale snaps down to size and iTween eases it back to
 * full scale over time seconds.
 */
using UnityEngine;

public class UIScaleAnimation : MonoBehaviour {
    public iTween.EaseType easyType = iTween.EaseType.easeOutBounce;
    public float time = 0.2f;
    public Vector3 size = new Vector3(0.1f, 0.1f, 0.1f);

    void OnEnable() {
        SetScale();
    }

    public void SetScale() {
        transform.localScale = size;
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", time, "easeType", easyType, "onComplete", "DisplayFinish"));
    }

    void DisplayFinish() {
    }
}
