/*
 * Drives the end-of-level result screen. Each time the object is enabled it fills in the gold
 * rewards, the win or fail text, the progress bar and a row of level badges, then starts a
 * coroutine that, on a win, slides the badge row one step. On a win with a cash reward it shows a
 * money panel with a per-second countdown; otherwise it may open a separate chip box. The plain
 * collect button returns to the main view with the base gold, while the double button waits for a
 * rewarded video whose completion returns with three times the gold. Disabling saves the data and
 * may open the rating view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BigNumber;
using UnityEngine;
using UnityEngine.UI;

public class View_over : MonoBehaviour
{

    public Text text_timeMoney;

    public Text text_money_count;
    public Text text_tip;

    public GameObject bt_money_get;
    public GameObject image_money;

    public GameObject money_get_view;
    public GameObject bt_money_close;

    public GameObject bt_get;
    public GameObject bt_get_double;

    public GameObject bt_share;


    public Text text_gold;
    public Text text_gold_double;

    public Text text_level_current;
    public Text text_level_last;
    public Text text_level_next;
    public Text text_level_next_next;


    public Image bossTag, prograssBar;



    public GameObject text_level_win;
    public Text text_level_fail;

    public GameObject level000_obj;
    public GameObject level001_obj;
    public GameObject level002_obj;
    public GameObject level003_obj;
    public GameObject level004_obj;

    public GameObject level_X;



    /// <summary>
    /// Width, height and origin of a box sized in Start from the screen's aspect ratio; the height
    /// keeps a 300:250 width-to-height ratio.
    /// </summary>
    private float t_bWidth;
    private float t_bHeight;
    private float t_bX;

    private float t_bY;

    /// <summary>
    /// A zero value marks the badge layout as not yet captured, so LevelAnimation records the
    /// badges' editor positions on its first run and can reset the badges to them later.
    /// </summary>
    private Vector3 _levelPos0 = Vector3.zero;

    private Vector3 _levelPos1;
    private Vector3 _levelPos2;
    private Vector3 _levelPos3;
    private Vector3 _levelPos4;

    /// <summary>
    /// Side badges use the small scale and the centre badge (level002) uses full scale; on a win
    /// the centre and next badges swap these scales as the row shifts.
    /// </summary>
    private Vector3 _levelScale_min = new Vector3(0.55f, 0.55f, 0.55f);
    private Vector3 _levelScale_max = Vector3.one;

    /// <summary>
    /// Counts consecutive eligible wins where the chip box lost its random roll. After three skips
    /// (value 3, which is &gt; 2) the next eligible win forces the box and resets the count.
    /// </summary>
    private int _noBox_hexin;
    
    void Start ()
    {
        bt_share.SetActive(false);


        UGUIEventListener.Get(bt_get).onPointerClick += Click_Get_Callback;
        UGUIEventListener.Get(bt_get_double).onPointerClick += Click_GetDouble_Callback;
        UGUIEventListener.Get(bt_share).onPointerClick += Click_Share_Callback;

        UGUIEventListener.Get(bt_money_get).onPointerClick += Click_GetMoney_Callback;
        UGUIEventListener.Get(bt_money_close).onPointerClick += Click_close_moneyViewCallback;

        // An aspect above 0.70 (e.g. 1080x1440 gives 0.75) uses 45% of the width, and narrower
        // screens (1080x1920 gives 0.5625) use 80%. For 1080 wide at 80% the box is 864 wide, 720
        // tall, with x = 540 - 432 = 108.
        if (Screen.width / (float) Screen.height > 0.70f)
        {
            t_bWidth = Screen.width * 0.45f;
            t_bHeight = 250 * (t_bWidth / 300);
            t_bX = Screen.width / 2f - t_bWidth /2;
            t_bY = Screen.height * 0.351851851f;
        }
        else
        {
            t_bWidth = Screen.width * 0.80f;
            t_bHeight = 250 * (t_bWidth / 300);
            t_bX = Screen.width / 2f - t_bWidth / 2;
            t_bY = Screen.height * 0.351851851f;
        }
    }

    IEnumerator  LevelAnimation()
    {

        // Halts tweens left from a previous showing, so the badges are not mid-move when they are
        // reset below.
        iTween.Stop();

        if (_levelPos0 == Vector3.zero)
        {
            _levelPos0 = level000_obj.transform.localPosition;
            _levelPos1 = level001_obj.transform.localPosition;
            _levelPos2 = level002_obj.transform.localPosition;
            _levelPos3 = level003_obj.transform.localPosition;
            _levelPos4 = level004_obj.transform.localPosition;
        }

        // Labels are offsets from UNLOCK_LEVEL_COUNT. A count of 7 gives last 5, current 6, next 7
        // and next-next 8.
        text_level_current.text = (GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT - 1).ToString();
        text_level_last.text = (GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT - 2).ToString();
        text_level_next.text = GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT.ToString();
        text_level_next_next.text = (GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT+1).ToString();


        // The previous badge hides at count 1, where it would read -1. Both upcoming badges hide
        // once the count reaches the number of configured levels.
        text_level_last.transform.parent.gameObject.SetActive(GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT != 1);
        text_level_next.transform.parent.gameObject.SetActive(GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT < LFramework.ConfigLoadManager.levelConfig.dict.Count);
        text_level_next_next.transform.parent.gameObject.SetActive(GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT < LFramework.ConfigLoadManager.levelConfig.dict.Count);


        // The boss tag first reflects the level in the current label, and the guard skips the
        // lookup when that level would be 0.
        if (GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT > 1)
        {
            bossTag.gameObject.SetActive(LFramework.ConfigLoadManager.levelConfig.GetData(GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT - 1).bossid != 0);
        }
        

        // Every badge is reset to its captured position and scale before any animation, so
        // repeated showings start from the same layout.
        level_X.SetActive(false);
        level001_obj.transform.localPosition = _levelPos1;
        level002_obj.transform.localPosition = _levelPos2;
        level003_obj.transform.localPosition = _levelPos3;
        level004_obj.transform.localPosition = _levelPos4;

        level001_obj.transform.localScale = _levelScale_min;
        level002_obj.transform.localScale = _levelScale_max;
        level003_obj.transform.localScale = _levelScale_min;
        level004_obj.transform.localScale = _levelScale_min;

        // On a win, after a 1 s pause, the marker shrinks from 3x to 1.5x over 0.5 s. Then each
        // badge moves over 1 s into the slot of the badge before it (level001 into level000's
        // slot), and the centre and next badges swap scales.
        if (LevelManager.Instance.levelSettle == SettleType.Win )
        {
            yield return  new WaitForSeconds(1f);

            level_X.SetActive(true);
            level_X.transform.localScale = new Vector3(3f, 3f, 3f);
            iTween.ScaleTo(level_X, new Vector3(1.5f, 1.5f, 1.5f), 0.5f);
            yield return new WaitForSeconds(0.5f);

            // The tag moves on to the next level only when the config has an entry for it, which
            // is not the case past the last level.
            if (LFramework.ConfigLoadManager.levelConfig.GetData(GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT) != null)
            {
                bossTag.gameObject.SetActive(LFramework.ConfigLoadManager.levelConfig.GetData(GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT).bossid != 0);
            }

            iTween.MoveTo(level001_obj, iTween.Hash("position", _levelPos0, "time", 1, "islocal", true));
            iTween.MoveTo(level002_obj, iTween.Hash("position", _levelPos1, "time", 1, "islocal", true));
            iTween.MoveTo(level003_obj, iTween.Hash("position", _levelPos2, "time", 1, "islocal", true));
            iTween.MoveTo(level004_obj, iTween.Hash("position", _levelPos3, "time", 1, "islocal", true));

            iTween.ScaleTo(level002_obj, _levelScale_min, 1f);
            iTween.ScaleTo(level003_obj, _levelScale_max, 1f);

        }

    }

    /// <summary>
    /// Runs once per second through InvokeRepeating from OnEnable. Hours are total hours and fields
    /// are not zero-padded, so 1 day 2 h 5 min 9 s shows as 26:5:9. Once the end time has passed,
    /// the method stops its own repetition and hides the countdown and the money panel.
    /// </summary>
    void ActiveMoneyTime()
    {
        System.TimeSpan ts = GameDataManager.Instance.gameData.ACTIVITE_ENDTIME_MONEY - DateTime.Now;
        text_timeMoney.text = string.Format("{0}:{1}:{2}", (int)ts.TotalHours, ts.Minutes, ts.Seconds);
        if (GameDataManager.Instance.gameData.ACTIVITE_ENDTIME_MONEY <= DateTime.Now)
        {
            CancelInvoke("ActiveMoneyTime");
            money_get_view.SetActive(false);
            text_timeMoney.gameObject.SetActive(false);
        }
    }

    private void OnEnable()
    {
        text_gold.text = God.Instance.BigIntToString(LevelManager.Instance.get_gold_count);
        // The double label shows three times the base gold, which is the amount AdCloseCallback
        // grants after a rewarded video.
        text_gold_double.text = God.Instance.BigIntToString(LevelManager.Instance.get_gold_count * 3);

        StartCoroutine(LevelAnimation());

        // The cash panel and the chip box are alternatives: the box is considered only when the
        // level did not give cash on a win.
        if (LevelManager.Instance.get_money_count > 0 && LevelManager.Instance.levelSettle == SettleType.Win)
        {
            text_timeMoney.gameObject.SetActive(true);
            InvokeRepeating("ActiveMoneyTime", 0, 1f);

            money_get_view.SetActive(true);
            if (GameDataManager.Instance.gameData.activiteType == 0)
            {
                text_tip.text = God.Instance.GetString(97);
            }
            else
            {
                text_tip.text = God.Instance.GetString(112);
            }
            image_money.SetActive(false);
            // The amount is formatted to two decimals, so 1.5 shows as $1.50.
            text_money_count.text = "$" + LevelManager.Instance.get_money_count.ToString("0.00");
        }
        else
        {
            // RandomHeXinChip is evaluated before the win check, so it runs on every showing
            // without the cash panel. With ACTIVITE_MONEY_STATE set the box always opens;
            // otherwise a 50% roll plus the skip counter decide.
            if (HeXinMgr.RandomHeXinChip() != 0 && LevelManager.Instance.levelSettle == SettleType.Win)
            {
                if (GameDataManager.Instance.gameData.ACTIVITE_MONEY_STATE)
                {
                    UIMananger.Instance.view_box_hexin.SetActive(true);
                }
                else
                {
                    if (_noBox_hexin > 2 || UnityEngine.Random.Range(0, 100) < 50)
                    {
                        _noBox_hexin = 0;
                        UIMananger.Instance.view_box_hexin.SetActive(true);
                    }
                    else
                    {
                        _noBox_hexin++;
                    }
                }
            }
            
            text_timeMoney.gameObject.SetActive(false);
            money_get_view.SetActive(false);
            image_money.SetActive(false);
        }


        if (LevelManager.Instance.levelSettle == SettleType.Win)
        {
            // Every 50th unlocked level (50, 100, ...) grants a three-star box. The count > 0 test
            // excludes 0, which is also divisible by 50.
            if (GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT > 0 && GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT % 50 == 0)
            {
                GameDataManager.Instance.gameData.BOX_COUNT_3STAR++;
                View_getWuQi.Instance.Set_box(1, true);
            }

            GameDataManager.Instance.Save();
            text_level_win.gameObject.SetActive(true);
            text_level_fail.gameObject.SetActive(false);
        }
        else
        {
            text_level_win.gameObject.SetActive(false);
            text_level_fail.gameObject.SetActive(true);
            // The format argument is the remaining percentage, so a progress of 70 shows 30.
            text_level_fail.text = string.Format(God.Instance.GetString(59), 100 - LevelManager.Instance.levelProgress);
        }

        // The bar fills by the same remaining share, so a progress of 70 gives a fill of 0.3.
        prograssBar.fillAmount = 1 - LevelManager.Instance.levelProgress / 100f;

        ironSourceMgr.Instance.LoadBanner(ADScene.banner_overView);

        // If _videoHuawei is set and _viewLock is off, the double button is removed and collect
        // takes its vertical position. In every other case collect is hidden and EnableGet brings
        // it back after 2 s, leaving the double button as the only choice until then.
        if (ironSourceMgr.Instance._videoHuawei == true)
        {

            if (!ironSourceMgr.Instance._viewLock)
            {
                bt_get_double.SetActive(false);
                bt_get.transform.SetLocalPositionY(bt_get_double.transform.localPosition.y);
            }
            else
            {
                bt_get.SetActive(false);
                Invoke("EnableGet",2f);
            }
        }
        else
        {

            bt_get.SetActive(false);
            Invoke("EnableGet", 2f);
        }

        
    }

    private void EnableGet()
    {
        bt_get.SetActive(true);
    }

    private void OnDisable()
    {
        // Stops the countdown so it does not keep ticking while the screen is hidden.
        CancelInvoke("ActiveMoneyTime");
        GameDataManager.Instance.Save();


        // The rating view opens after a cash-reward win when (count - 1) is a multiple of 3
        // (counts 1, 4, 7, 10...), until View_rateUs sets rated.
        if (LevelManager.Instance.get_money_count > 0 && LevelManager.Instance.levelSettle == SettleType.Win && (GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT - 1)%3== 0 && !GameDataManager.Instance.gameData.rated)
        {
            UIMananger.Instance.view_rate.SetActive(true);
        }
    }



    #region 领取现金

    private void Click_GetMoney_Callback(UnityEngine.EventSystems.PointerEventData p_data)
    {
        // The ad scene depends on activiteType, matching the tip choice in OnEnable. Both scenes
        // report completion to the same callback.
        if (GameDataManager.Instance.gameData.activiteType == 0)
        {
            ironSourceMgr.Instance.ShowRewardVideo(ADScene.rewardVideo_money, ADfinish_GetMoney_Callback);
        }
        else
        {
            ironSourceMgr.Instance.ShowRewardVideo(ADScene.rewardVideo_money_yamaxun, ADfinish_GetMoney_Callback);
        }
        

        
    }

    /// <summary>
    /// Credits the level's money, then flies image_money from the button to the countdown label's
    /// first child over 0.5 s. iTween then calls MoveFinish on this object, which hides the icon
    /// and shakes the label.
    /// </summary>
    private void ADfinish_GetMoney_Callback()
    {

        if (LevelManager.Instance.get_money_count > 0)
        {
            GameDataManager.Instance.gameData.MONEY_COUNT += LevelManager.Instance.get_money_count;
            View_getWuQi.Instance.Set_money(LevelManager.Instance.get_money_count);
        }
       
        money_get_view.SetActive(false);

        image_money.transform.position = bt_money_get.transform.position;
        image_money.SetActive(true);
        iTween.MoveTo(image_money, iTween.Hash("position", text_timeMoney.transform.GetChild(0).position, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveFinish"));
    }

    private void MoveFinish()
    {
        image_money.SetActive(false);
        iTween.ShakeScale(text_timeMoney.gameObject, new Vector3(0.3f, 0.3f, 0.3f), 0.1f);
    }


    private void Click_close_moneyViewCallback(UnityEngine.EventSystems.PointerEventData p_data)
    {
        money_get_view.SetActive(false);
    }

    #endregion

    private void Click_Get_Callback(UnityEngine.EventSystems.PointerEventData p_eventData)
    {
        // The banner is removed before the screen closes. The interstitial is shown only once more
        // than five levels are unlocked.
        ironSourceMgr.Instance.DestroyBanner(ADScene.banner_overView);

        AudioManager.Instance.Play("Sound_ui_dianji");
        gameObject.SetActive(false);
        UIMananger.Instance.view_main.gameObject.SetActive(true);
        PlayerManager.Instance.player.uiAnimation.SetInitPosition();

        GoldAnimation.Instance.CreatedGold_MainView(LevelManager.Instance.get_gold_count);


        if (GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT > 5)
        {
            ironSourceMgr.Instance.ShowInterstitial(ADScene.table_overView);
        }

    }

    private void Click_GetDouble_Callback(UnityEngine.EventSystems.PointerEventData p_eventData)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        ironSourceMgr.Instance.ShowRewardVideo(ADScene.rewardVideo_overView, ADfinishCallback);




    }

    private void Click_Share_Callback(UnityEngine.EventSystems.PointerEventData p_data)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");

    }

    /// <summary>
    /// Adapts the no-argument reward callback to AdCloseCallback and always passes award as true,
    /// so a finished video grants triple gold.
    /// </summary>
    void ADfinishCallback()
    {
        AdCloseCallback(String.Empty, String.Empty, true);
    }

    /// <summary>
    /// With award false, only the banner is removed and the result screen stays open.
    /// </summary>
    void AdCloseCallback(string scene, string name, bool award)
    {

        ironSourceMgr.Instance.DestroyBanner(ADScene.banner_overView);

        if (award)
        {

            gameObject.SetActive(false);
            UIMananger.Instance.view_main.gameObject.SetActive(true);
            PlayerManager.Instance.player.uiAnimation.SetInitPosition();

            GoldAnimation.Instance.CreatedGold_MainView(LevelManager.Instance.get_gold_count * 3);
        }


    }
}
