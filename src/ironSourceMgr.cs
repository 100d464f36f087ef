/*
 * Routes ad requests and app exit either to the LyAds and LyGames SDK or to named CSharpToJava
 * calls, choosing by _videoHuawei. That property returns false, so the CSharpToJava branch is the
 * one taken. A reward video stores its callback in event_rewardVideo_finish, and RewardVideoFinish
 * runs it once when it is called later; in the editor the callback runs at once. Interstitials and
 * banners are skipped when REMOVE_ADS is 1, and the singleton is set in Awake.
 */
using UnityEngine;
using LitJson;
using GameAnalyticsSDK;
using System;
using welvabex;

public class ironSourceMgr : MonoBehaviourBase
{
    Action event_rewardVideo_finish;
    ADScene rewardVideo_cache;

    bool _videoFinish = false;
    public bool _videoHuawei
    {
        get { 
            return false;
        }
    }

    public bool _viewLock
    {
        get
        {
            // With _videoHuawei false this returns true; otherwise it reports whether the reward
            // ad unit is ready.
            if (Instance._videoHuawei)
            {
                return LyAds.isAdReady("ltzj_reward");
            }
            else
            {
                return true;
            }
        }
    }


    static string GetPlacementName(ADScene p_scene)
    {
        // Two scenes share dollar and two share in001. Scenes not listed map to an empty string.
        switch (p_scene)
        {
            case ADScene.banner_mainView: return "bn_an_helix001";
            case ADScene.banner_overView: return "bn_an_helix002";
            case ADScene.rewardVideo_mainView: return "offline";
            case ADScene.rewardVideo_overView: return "level_gold";
            case ADScene.rewardVideo_box: return "weapon";
            case ADScene.rewardVideo_box_chip: return "slime";
            case ADScene.rewardVideo_reviveView: return "revive";
            case ADScene.rewardVideo_lottery: return "spin";
            case ADScene.rewardVideo_upgrade: return "levelup";
            case ADScene.rewardVideo_money: return "dollar";
            case ADScene.rewardVideo_money_yamaxun: return "dollar";
            case ADScene.rewardVideo_money_rate: return "rateus";
            case ADScene.rewardVideo_money_share: return "share";
            case ADScene.table_revive: return "in001";
            case ADScene.table_overView: return "in001";
            default: return string.Empty;
        }
    }

    public void ShowRewardVideo(ADScene p_scene, Action p_callback)
    {
        Debug.Log("video");
        // In the editor the reward is granted at once, and neither event_rewardVideo_finish nor
        // the scene cache is set.
        if (Application.isEditor)
        {
            p_callback();
            return;
        }

        // The callback is stored before the request so that a later RewardVideoFinish call can run
        // it. Calling this again before then replaces the pending callback.
        _videoFinish = false;
        rewardVideo_cache = p_scene;
        event_rewardVideo_finish = p_callback;

        if (_videoHuawei)
        {
            if (!LyAds.isAdReady("ltzj_reward"))
            {
                LyGames.showToast("抱歉暂不支持该功能！");
                return;
            }

           
            LyAds.openAd("ltzj_reward",
                   new OpenAdResultCallback((bool isSuccess) =>
                   {
                       if (isSuccess)
                       {
                           print("励视频开启成功");
                       }
                       else
                       {
                           print("励视频开启失败");
                           LyGames.showToast("视频在努力加载，请稍后再试");
                       }
                   }),
                   new OnAdCloseCallback((bool isReward) =>
                   {
                       // This path calls p_callback directly, without the time scale and volume
                       // reset that RewardVideoFinish performs.
                       if (isReward)
                       {
                           LyGames.showToast("");

                           p_callback();

                       }
                       else
                           LyGames.showToast("");
                       
                   })
                   );
        }
        else
        {
            AndroidCallUnity.Instance.detecteTime = 60;
            // The placement name only selects a branch; each branch sends the same
            // showRewardVideoAd request with argument 1.
            if (GetPlacementName(p_scene) == "spin")
            {
                CSharpToJava("showRewardVideoAd", 1);
            }
            else
            {
                if (GetPlacementName(p_scene) == "weapon")
                {
                    CSharpToJava("showRewardVideoAd", 1);
                }
                else
                {
                    CSharpToJava("showRewardVideoAd", 1);
                }
            }
        }
    }


    public void LoadInterstitial()
    {

    }

    public void ShowInterstitial(ADScene p_scene)
    {
        Debug.Log("interst");
        // The Instance check comes first, so REMOVE_ADS is read only when the manager exists. A
        // value of 1 skips the ad.
        if (GameDataManager.Instance && GameDataManager.Instance.gameData.REMOVE_ADS == 1)
        {
            return;
        }

        if (_videoHuawei)
        {
            LyAds.openAd("ltzj_cp");
        }
        else
            CSharpToJava("showInterstitialAd", 1);
    }

    public void LoadBanner(ADScene p_scene)
    {
        Debug.Log("banner");
        if (GameDataManager.Instance && GameDataManager.Instance.gameData.REMOVE_ADS == 1)
        {
            return;
        }
        // Any open banner is closed before a new one is requested. DestroyBanner ignores its scene
        // argument.
        DestroyBanner(ADScene.banner_mainView);

        if (_videoHuawei)
        {
            LyAds.openAd("ltzj_bn");
        }
        else
            CSharpToJava("showBannerAd", "BOTTOM");
    }

    public void DestroyBanner(ADScene p_scene)
    {
        if (_videoHuawei)
        {
            LyAds.closeAllBannerAd();
        }
        else
            CSharpToJava("closeBannerAd");
    }

    public void Quit()
    {

        if (_videoHuawei)
        {
            // On this path the app quits only when the exit dialog is confirmed, or directly when
            // isExitGame returns false.
            if (LyGames.isExitGame())
            {
                LyGames.openExitGame(new OpenExitGameCallback((bool isConfirmExit) =>
                {
                    if (isConfirmExit)
                    {
                        Application.Quit();
                    }
                }));
            }
            else
            {
                Application.Quit();
            }
        }
        else
            CSharpToJava("quit");
    }

    public void RewardVideoFinish(string p_null)
    {
        // Returning early makes extra completion calls harmless; p_null is never read.
        if (event_rewardVideo_finish == null)
        {
            return;
        }

        Debug.Log("getWard");
        // Time scale and volume are restored to 1 before the callback runs, so the reward code
        // runs at normal speed and sound.
        Time.timeScale = 1;
        AudioManager.Instance.Volume = 1;
        if (event_rewardVideo_finish != null)
        {
            event_rewardVideo_finish();
            // Clearing the field after the call makes each stored callback run at most once.
            event_rewardVideo_finish = null;
        }
    }

    static ironSourceMgr _instance;
    public static ironSourceMgr Instance { get { return _instance; } }
    // Use this for initialization

    void Awake()
    {

        // Instance is valid only after Awake; any call made before then sees null.
        _instance = this;

        if (_videoHuawei)
        {
            return;
        }
    }

    void Start()
    {

    }
}
