using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示界面
/// </summary>
public class View_prompt : MonoBehaviour
{

    private static View_prompt _instance;

    private Text _text;

    public static View_prompt Instance { get { return _instance; } }

    private iTween.EaseType easyType = iTween.EaseType.easeOutBounce;
    private float time = 0.2f;

    private Vector3 size = new Vector3(0.1f, 0.1f, 0.1f);

    private void Awake()
    {
        // The object is hidden right after registering, so Instance is valid before the popup is
        // first shown.
        _instance = this;
        gameObject.SetActive(false);
    }

    public void ShowDialog(string p_text)
    {
        // The Text child is looked up lazily on first use (the view is still hidden then) and then cached.
        if (_text == null)
        {
            _text = transform.GetComponentInChildren<Text>(true);
        }

        _text.text = p_text;
        gameObject.SetActive(true);

        // Starting from 0.1 scale, the popup bounces up to full size over 0.2 s.
        transform.localScale = size;

        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", time, "easeType", easyType));

        CancelInvoke("Hide");
        Invoke("Hide",1.5f);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }
}
