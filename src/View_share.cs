/*
 * Share panel with a two-step reward: the share button triggers a share and, two seconds later, is
 * swapped for a get button that plays a reward video. Finishing the video records the share time
 * and count, adds 0.33 money, saves, and passes the same amount to View_getWuQi.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class View_share : MonoBehaviour
{
    public GameObject btClose;
    public GameObject btShare;
    public GameObject btGet;


    void Start()
    {
        UGUIEventListener.Get(this.btClose).onPointerClickNoParameter.AddListener(ClickCloseCallback);
        UGUIEventListener.Get(this.btShare).onPointerClickNoParameter.AddListener(ClickShareCallback);
        UGUIEventListener.Get(this.btGet).onPointerClickNoParameter.AddListener(ClickGetCallback);

    }
    void OnEnable()
    {
        // Each opening restarts the panel at the share step.
        this.btGet.SetActive(false);
        this.btShare.SetActive(true);
    }
    void ClickCloseCallback()
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        this.gameObject.SetActive(false);
    }
    void ClickGetCallback()
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        ironSourceMgr.Instance.ShowRewardVideo(ADScene.rewardVideo_money_share, ADfinish_GetMoney_Callback);
    }
    void ADfinish_GetMoney_Callback()
    {
        GameDataManager.Instance.gameData.SHARE_TIME = DateTime.Now;
        GameDataManager.Instance.gameData.SHARE_TIMES_MONEY++;
        GameDataManager.Instance.gameData.MONEY_COUNT += 0.33f;
        GameDataManager.Instance.Save();

        View_getWuQi.Instance.Set_money(0.33f);
        this.gameObject.SetActive(false);
    }
    void ClickShareCallback()
    {
        AudioManager.Instance.Play("Sound_ui_dianji");

        Rank_grade_shareMgr.Instance.Share();

        // Invoke counts scaled time, so the button swap waits while Time.timeScale is 0.
        Invoke("Delay", 2);
    }
    void Delay()
    {
        this.btShare.SetActive(false);
        this.btGet.SetActive(true);
    }
}
