/*
 * Shows a revive offer with a countdown while the game is paused. Enabling the view pauses time,
 * loads a banner and starts Ai, which counts from 5 to 0 in real seconds and calls
 * LevelManager.Death when time runs out. Disabling it removes the banner and resumes time. Tapping
 * bt_revive sets vedioLock, which halts the countdown, and plays a reward video whose callback
 * hides the view and calls LevelManager.Revive.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class View_revive : MonoBehaviour
{
    public GameObject bt_revive;
    public GameObject back_btn;

    public Text text_time;

    public GameObject[] Backgrounds;

    private bool vedioLock;

    float t_bWidth;
    float t_bHeight;
    float t_bX;
    float t_bY;

	void Start () {
		UGUIEventListener.Get(this.bt_revive).onPointerClick += this.ClickCallback;
        t_bWidth = Screen.width * 0.8f;
        t_bHeight = 250 * (t_bWidth / 300);
        t_bX = Screen.width / 2f - t_bWidth / 2;
        t_bY = Screen.height * 0.16666667f;
    }
	
    void OnEnable()
    {
        this.vedioLock = false;
        StartCoroutine(Ai());
        ironSourceMgr.Instance.LoadBanner(ADScene.banner_overView);
        Time.timeScale = 0;
    }
    void OnDisable()
    {
        ironSourceMgr.Instance.DestroyBanner(ADScene.banner_overView);
        Time.timeScale = 1;
    }
    /// <summary>
    /// Uses real-time waits because timeScale is 0 while the view is shown. Each digit shows for
    /// one second in the order 5, 4, 3, 2, 1, 0, so Death fires about six seconds in.
    /// </summary>
    System.Collections.IEnumerator Ai()
    {
        int i = 5;
        while (i >= 0)
        {
            // Deactivating the object stops this coroutine, so nothing after the SetActive(false)
            // in this branch runs.
            if (ironSourceMgr.Instance._videoHuawei && !ironSourceMgr.Instance._viewLock)
            {
                for(int j = 0; j < Backgrounds.Length; j++)
                {
                    Backgrounds[j].SetActive(false);
                }
                LevelManager.Instance.Death();
                yield return new WaitForSecondsRealtime(1f);
                back_btn.SetActive(false);
                gameObject.SetActive(false);

                i = -1;
            }

            text_time.text = string.Empty + i;
            yield return new WaitForSecondsRealtime(1f);
            // The back button appears only after the first second of the countdown.
            if(!back_btn.activeSelf)
                back_btn.SetActive(true);

            // Set by the revive tap; ending the loop here keeps Death from firing while the video
            // plays.
            if (this.vedioLock)
                break;

            if (i == 0)
            {
                back_btn.SetActive(false);
                gameObject.SetActive(false);
                LevelManager.Instance.Death();
            }
            --i;
        }
    }

    public void BackMenu()
    {
        this.vedioLock = false;
        back_btn.SetActive(false);
        this.gameObject.SetActive(false);
        LevelManager.Instance.Death();
    }

    void ClickCallback(PointerEventData p_eventData)
    {
        this.vedioLock = true;
        AudioManager.Instance.Play("Sound_ui_dianji");
        ironSourceMgr.Instance.ShowRewardVideo(ADScene.rewardVideo_reviveView, ADfinishCallback);
    }
    void ADfinishCallback()
    {
        AdCloseCallback(string.Empty, string.Empty, true);
    }
    void AdCloseCallback(string scene, string name, bool award)
    {
        if (award)
        {
            this.gameObject.SetActive(false);
            LevelManager.Instance.Revive();
        }
    }
}
