/*
 * Fires two laser objects on a timer. Each pass sets their x-scale to a level-based width, plays a
 * sound and tweens the width back to zero. WuQiActive picks the cooldown and width from the
 * strength level and restarts or stops the UpdateAI loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Weapon004 : Weapon {

    public GameObject jiGuang;
    public GameObject jiGuang1;

    private float _size = 1;

    private float shotCD = 2.5f;

    private void OnEnable() {
        // Both objects start hidden at zero scale until the first shot.
        jiGuang.transform.localScale = Vector3.zero;
        jiGuang1.transform.localScale = Vector3.zero;
    }

    public override void WuQiActive(bool p_active) {
        // E.g. level 10 reaches only the 8 tier: a shot every 4 seconds at 0.4 width.
        int lv = GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_STRENGTH_LV;
        _size = 1f;
        if (lv >= 32) {
            shotCD = 2.5f;
            _size = 1f;
        }
        else if (lv >= 24) {
            shotCD = 3f;
            _size = 0.8f;
        }
        else if (lv >= 16) {
            shotCD = 3.5f;
            _size = 0.6f;
        }
        else if (lv >= 8) {
            shotCD = 4f;
            _size = 0.4f;
        }
        else {
            shotCD = 5f;
            _size = 0.2f;
        }
        activeState = p_active;
        if (p_active) {
            StopAllCoroutines();
            StartCoroutine(UpdateAI());
        }
        else {
            StopAllCoroutines();
        }
    }

    private IEnumerator UpdateAI() {
        while (activeState) {
            yield return new WaitForSeconds(shotCD);
            jiGuang.transform.localScale = new Vector3(_size, 1, 1);
            AudioManager.Instance.Play("Sound_laser");
            // easeInBack over 0.4 seconds shrinks only x back to 0, so each shot shows briefly,
            // and the next appears after another shotCD.
            iTween.ScaleTo(jiGuang, iTween.Hash("time", 0.4f, "scale", new Vector3(0, 1, 1), "easetype", iTween.EaseType.easeInBack));

            jiGuang1.transform.localScale = new Vector3(_size, 1, 1);
            iTween.ScaleTo(jiGuang1, iTween.Hash("time", 0.4f, "scale", new Vector3(0, 1, 1), "easetype", iTween.EaseType.easeInBack));
        }
    }
}
