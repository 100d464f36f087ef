/*
 * Runs a four-slot prize wheel spun either by a plain button with a six-hour cooldown or by a
 * rewarded video limited to three a day. A spin fixes the prize by a weighted roll up front,
 * tweens the pointer to that slot plus six full turns, and LotteryComplete waits out the
 * animation, flashes the highlight, pays and saves. _lotterying blocks new spins and closing while
 * one runs. TimeCalc ticks each second to keep the countdown and the button material in step, and
 * that material doubles as the cooldown flag the plain button checks.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using BigNumber;
using LFramework;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 抽奖
/// </summary>
public class View_lottery : MonoBehaviour
{
    public GameObject zhen, selected;
    public Text[] counts;
    public GameObject bt_lottery_free, bt_lottery, bt_close;
    public Text time_lottery;
    public Image image_lottery;
    private bool _lotterying;
    private int _lotteryAngle, _rewardIndex;
    private Material _material;

    private void Awake()
    {
        // The inspector material is kept: while image_lottery carries it the cooldown is running,
        // and a null material means the plain spin is ready.
        _material = image_lottery.material;
        UGUIEventListener.Get(bt_lottery).onPointerClick += ClickLotteryCallback;
        UGUIEventListener.Get(bt_lottery_free).onPointerClick += ClickLotteryFreeCallback;
        UGUIEventListener.Get(bt_close).onPointerClick += ClickCloseCallback;
    }

    private void OnEnable()
    {
        var goldConfig =
            ConfigLoadManager.goldConfig.GetData(GameDataManager.Instance.gameData
                .FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_EARNINGS_LV);
        counts[0].text = String.Format("x1");
        // Slot labels must match LotteryComplete: slot 0 one box, slot 1 a third of
        // glod_gain*1440, slot 2 half of it, slot 3 two boxes.
        counts[1].text = God.Instance.BigIntToString(new BigInteger(goldConfig.glod_gain * 60 * 24 / 3));
        counts[2].text = God.Instance.BigIntToString(new BigInteger(goldConfig.glod_gain * 60 * 24 / 2));
        counts[3].text = String.Format("x2");
        selected.SetActive(false);
        _lotterying = false;
        RefreshShow();
        // Started on each enable; Unity stops coroutines when the object is deactivated, so one
        // runs per visible session.
        StartCoroutine(TimeCalc());
    }

    IEnumerator TimeCalc()
    {
        while (true)
        {
            // Example: last plain spin at 10:00:00 and now 13:15:20 leaves a TimeSpan shown as
            // 02:44:40; past six hours the text is cleared and the material dropped.
            if ((DateTime.Now - GameDataManager.Instance.gameData.LOTTERY_TIME_FREE).TotalHours > 6)
            {
                if (image_lottery.material == _material)
                {
                    time_lottery.text = String.Empty;
                    image_lottery.material = null;
                }
            }
            else
            {
                if (image_lottery.material != _material)
                {
                    image_lottery.material = _material;
                }

                TimeSpan ts = GameDataManager.Instance.gameData.LOTTERY_TIME_FREE.AddHours(6) - DateTime.Now;
                time_lottery.text = String.Format("{0}:{1}:{2}", ts.Hours.ToString("00"), ts.Minutes.ToString("00"),
                    ts.Seconds.ToString("00"));
            }

            yield return new WaitForSeconds(1);
        }
    }

    void RefreshShow()
    {
        // The ad counter resets when its stamp is from another date, and the ad button stays
        // visible while fewer than three ad spins were used today.
        if (GameDataManager.Instance.gameData.LOTTERY_TIME_FREE_ADS.Date != DateTime.Now.Date)
        {
            GameDataManager.Instance.gameData.LOTTERY_TIMES_FREE_ADS = 0;
        }

        bt_lottery_free.SetActive(GameDataManager.Instance.gameData.LOTTERY_TIMES_FREE_ADS < 3);

        // When ironSourceMgr reports _videoHuawei without _viewLock, the ad button is hidden and
        // the plain button is moved to local y -515.
        if (ironSourceMgr.Instance._videoHuawei && !ironSourceMgr.Instance._viewLock)
        {
            bt_lottery_free.SetActive(false);
            bt_lottery.transform.SetLocalPositionY(-515);
        }
    }

    IEnumerator LotteryComplete()
    {
        // Ten ticks of 0.15 s plus a 2.5 s pause put the result about 4 s into the 5 s ease-out
        // tween.
        for (int i = 0; i < 10; i++)
        {
            AudioManager.Instance.Play("Sound_ui_01");
            yield return new WaitForSeconds(0.15f);
        }

        yield return new WaitForSeconds(2.5f);
        AudioManager.Instance.Play("Sound_button_04");
        // The highlight is turned to 360 minus the pointer's local z to sit over the slot the
        // pointer reached, then blinks six times at 0.2 s per cycle.
        selected.transform.SetLocalEulerAnglesZ(360 - zhen.transform.localEulerAngles.z);
        for (int i = 0; i < 6; i++)
        {
            selected.SetActive(false);
            yield return new WaitForSeconds(0.1f);
            selected.SetActive(true);
            yield return new WaitForSeconds(0.1f);
        }

        // Cleared before the payout, so the panel can be closed or spun again once the reward is
        // given.
        _lotterying = false;
        var t_config =
            ConfigLoadManager.goldConfig.GetData(GameDataManager.Instance.gameData
                .FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_EARNINGS_LV);
        
        // _rewardIndex was fixed in Lottery before the spin began, so the animation only displays
        // an already chosen prize.
        switch (_rewardIndex)
        {
            case 0:
                View_getWuQi.Instance.Set_box(1, false);
                GameDataManager.Instance.gameData.BOX_COUNT++;
                break;
            case 1:
                View_getWuQi.Instance.Set_gold(new BigInteger(t_config.glod_gain * 60 * 24 / 3));
                GameDataManager.Instance.gameData.GOLD_COUNT =
                    (new BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT) +
                     new BigInteger(t_config.glod_gain * 60 * 24 / 3)).ToString();
                break;
            case 2:
                View_getWuQi.Instance.Set_gold(new BigInteger(t_config.glod_gain * 60 * 24 / 2));
                GameDataManager.Instance.gameData.GOLD_COUNT =
                    (new BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT) +
                     new BigInteger(t_config.glod_gain * 60 * 24 / 2)).ToString();
                break;
            case 3:
                View_getWuQi.Instance.Set_box(2, false);
                GameDataManager.Instance.gameData.BOX_COUNT += 2;
                break;
        }

        GameDataManager.Instance.Save();
    }

    private void Lottery()
    {
        if (_lotterying)
        {
            return;
        }

        selected.SetActive(false);
        // A roll of 0–99 picks 80% slot 1 at 270°, 10% slot 2 at 90°, 7% slot 0 at 0°, and 3% slot
        // 3 at 180°; a roll of 85 gives 90° and index 2.
        var random = UnityEngine.Random.Range(0, 100);
        if (random < 80)
        {
            _lotteryAngle = 270;
            _rewardIndex = 1;
        }
        else if (random < 90)
        {
            _lotteryAngle = 90;
            _rewardIndex = 2;
        }
        else if (random < 97)
        {
            _lotteryAngle = 0;
            _rewardIndex = 0;
        }
        else
        {
            _lotteryAngle = 180;
            _rewardIndex = 3;
        }

        // Six extra full turns are added for the spin, so 270 becomes 2430.
        _lotteryAngle += 360 * 6;
        _lotterying = true;
        iTween.RotateTo(zhen,
            iTween.Hash("z", _lotteryAngle, "time", 5, "easetype", iTween.EaseType.easeOutQuint, "islocal",
                true));
        StartCoroutine(LotteryComplete());
    }

    private void ClickLotteryCallback(UnityEngine.EventSystems.PointerEventData _eventData)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        // Refused while spinning or while the material shows the cooldown is active.
        if (_lotterying || image_lottery.material == _material)
        {
            return;
        }

        Lottery();
        // Stamped after starting the spin, so TimeCalc restores the material and restarts the
        // countdown on its next tick.
        GameDataManager.Instance.gameData.LOTTERY_TIME_FREE = DateTime.Now;
        RefreshShow();
    }

    private void ClickLotteryFreeCallback(UnityEngine.EventSystems.PointerEventData _eventData)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        if (_lotterying)
        {
            return;
        }

        // Lottery runs only through the ad's finish callback, which reaches AdCloseCallback with
        // award true.
        ironSourceMgr.Instance.ShowRewardVideo(ADScene.rewardVideo_lottery, ADfinishCallback);
    }

    void ADfinishCallback()
    {
        AdCloseCallback(String.Empty, String.Empty, true);
    }

    void AdCloseCallback(string scene, string name, bool award)
    {
        if (award)
        {
            Lottery();
            // Stamp and count feed RefreshShow's daily limit of three ad spins.
            GameDataManager.Instance.gameData.LOTTERY_TIME_FREE_ADS = DateTime.Now;
            GameDataManager.Instance.gameData.LOTTERY_TIMES_FREE_ADS++;
            RefreshShow();
        }
    }

    private void ClickCloseCallback(UnityEngine.EventSystems.PointerEventData _eventData)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        if (_lotterying)
        {
            return;
        }

        // Closing is refused mid-spin because deactivating the object would stop LotteryComplete
        // before it pays; after closing, half of closes also request an interstitial ad.
        gameObject.SetActive(false);
        //临时增加一个随机插屏的需求
        if (UnityEngine.Random.Range(0, 100) < 50)
        {
            ironSourceMgr.Instance.ShowInterstitial(ADScene.table_overView);
        }
    }
}
