/*
 * Shows a seven-day login reward track and pays out the current day's reward. OnEnable first
 * treats a zero day counter as day 1. While on day 1 it rerolls the day-7 weapon reward once per
 * calendar day. It then moves to the next day if the previous reward was claimed on an earlier
 * date, and paints the toggles, claimed tags and amounts. Clicking get hides the panel, pays the
 * current day's reward, marks it claimed with a timestamp and saves, and every hide of the panel
 * calls View_main's RiChangShow_auto.
 */
using System;
using System.Collections.Generic;
using BigNumber;
using LFramework;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 每日登陆奖励
/// </summary>
public class View_loginReward : MonoBehaviour
{
    public Toggle[] days;
    private Text[] counts;
    public GameObject[] tag_get;
    public WuQiIcon icon_day7;
    public GameObject bt_get;
    public GameObject bt_close;

    private void Awake()
    {
        // counts shares indices with days; each toggle must have a child named Text_count, or
        // GetComponent is called on a null Transform and throws.
        this.counts = new Text[this.days.Length];
        for (var i = 0; i < counts.Length; i++)
        {
            this.counts[i] = this.days[i].transform.Find("Text_count").GetComponent<Text>();
        }

        // Handlers are attached once in Awake rather than in OnEnable, so reopening the panel does
        // not stack duplicate click callbacks.
        UGUIEventListener.Get(bt_get).onPointerClick += ClickGetCallback;
        UGUIEventListener.Get(bt_close).onPointerClick += ClickCloseCallback;
    }

    private void OnDisable()
    {
        View_main.Instance.RiChangShow_auto();
    }

    private void OnEnable()
    {
        // Zero marks a track that has never started and is treated as day 1.
        if (GameDataManager.Instance.gameData.DAY_LOGIN == 0)
        {
            GameDataManager.Instance.gameData.DAY_LOGIN = 1;
        }

        if (GameDataManager.Instance.gameData.DAY_LOGIN == 1)
        {
            // The reroll runs only on day 1 and only when the stored stamp is not today, so the
            // roll stays fixed within one day.
            if (GameDataManager.Instance.gameData.TIME_DAY_LOGIN.Date != DateTime.Now.Date)
            {
                //刷新奖励
                var wuqiType = PlayerManager.Instance.RandomGetWuQi();
                //随机奖励属性,3个
                
                var reward = new List<int>();
                var random = UnityEngine.Random.Range(0, 100);
                var count = 3;
                var temp = new List<int>() { 0, 1, 2, 3 };
                if (count > 1)
                {
                    // Draws three distinct values from {0,1,2,3} by removing each pick: picking
                    // index 2 takes 2 and leaves {0,1,3}, and picking index 2 again then takes 3.
                    for (var i = 0; i < count; i++)
                    {
                        var index = UnityEngine.Random.Range(0, temp.Count);
                        reward.Add(temp[index]); //随机增加奖励
                        temp.RemoveAt(index);
                    }
                }
                else
                {
                    reward.Add(0);
                }

                // The weapon type is stored as an int and cast back to WuQiType when icon_day7 is
                // painted below.
                GameDataManager.Instance.gameData.REWARD_DAY7_WUQI = new FuWuQiProperty((int)wuqiType, reward.ToArray());
                // An unclaimed day is stamped too, so reopening it the same day keeps the roll;
                // a claimed one keeps its date for the day's advance below.
                if (!GameDataManager.Instance.gameData.DAY_GETED)
                {
                    GameDataManager.Instance.gameData.TIME_DAY_LOGIN = DateTime.Now;
                }
                GameDataManager.Instance.Save();
            }
        }

        // Advances only when the day was claimed and the claim stamp is from an earlier date, so
        // an unclaimed day holds the track in place; claiming day 7 yesterday gives 8, which wraps
        // to 1.
        if (GameDataManager.Instance.gameData.TIME_DAY_LOGIN.Date !=
            DateTime.Now.Date && GameDataManager.Instance.gameData.DAY_GETED)
        {
            GameDataManager.Instance.gameData.DAY_GETED = false;
            GameDataManager.Instance.gameData.TIME_DAY_LOGIN = DateTime.Now;
            GameDataManager.Instance.gameData.DAY_LOGIN++;
            if (GameDataManager.Instance.gameData.DAY_LOGIN > 7)
            {
                GameDataManager.Instance.gameData.DAY_LOGIN = 1;
            }
        }

        // Index DAY_LOGIN-1 is the current day: with DAY_LOGIN 3, toggles 0 and 1 show the claimed
        // tag, toggle 2 is on and tagged only if claimed, and later ones are untagged.
        for (var i = 0; i < days.Length; i++)
        {
            days[i].isOn = i == GameDataManager.Instance.gameData.DAY_LOGIN - 1;
            if (i < GameDataManager.Instance.gameData.DAY_LOGIN - 1)
            {
                tag_get[i].SetActive(true);
            }
            else if (i > GameDataManager.Instance.gameData.DAY_LOGIN - 1)
            {
                tag_get[i].SetActive(false);
            }
            else
            {
                tag_get[i].SetActive(GameDataManager.Instance.gameData.DAY_GETED);
            }
        }

        // Amounts scale with glod_gain for the earnings level of the active weapon
        // FUWUQI_POOL[FUWUQI_ID], and the products are computed in glod_gain's own type before
        // becoming BigInteger.
        var goldConfig =
            ConfigLoadManager.goldConfig.GetData(GameDataManager.Instance.gameData
                .FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_EARNINGS_LV);
        // Labels must match ClickGetCallback's payouts: with glod_gain 10 they read 7200, 14400,
        // x1, 28800, x2 and 43200.
        counts[0].text = God.Instance.BigIntToString(new BigInteger(goldConfig.glod_gain * 60 * 24 / 2));
        counts[1].text = God.Instance.BigIntToString(new BigInteger(goldConfig.glod_gain * 60 * 24));
        counts[2].text = "x1";
        counts[3].text = God.Instance.BigIntToString(new BigInteger(goldConfig.glod_gain * 60 * 24 * 2));
        counts[4].text = "x2";
        counts[5].text = God.Instance.BigIntToString(new BigInteger(goldConfig.glod_gain * 60 * 24 * 3));
        icon_day7.SetIcon((WuQiType)GameDataManager.Instance.gameData.REWARD_DAY7_WUQI.PROPERTY_TYPE);
        // The get button is only offered while today's reward is unclaimed.
        bt_get.SetActive(!GameDataManager.Instance.gameData.DAY_GETED);
    }

    private void ClickCloseCallback(UnityEngine.EventSystems.PointerEventData p_data)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        gameObject.SetActive(false);
    }

    private void ClickGetCallback(UnityEngine.EventSystems.PointerEventData _data)
    {
        // Hiding first runs OnDisable, and with it RiChangShow_auto, before the reward is paid and
        // saved.
        gameObject.SetActive(false);
        AudioManager.Instance.Play("Sound_ui_dianji");
        var goldConfig =
            ConfigLoadManager.goldConfig.GetData(GameDataManager.Instance.gameData
                .FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_EARNINGS_LV);
        // Days 1, 2, 4 and 6 pay gold, days 3 and 5 pay one and two boxes, and day 7 pays the
        // stored weapon; any other value pays nothing but is still marked claimed.
        switch (GameDataManager.Instance.gameData.DAY_LOGIN)
        {
            case 1:
                View_getWuQi.Instance.Set_gold(new BigInteger(goldConfig.glod_gain * 60 * 24 / 2));
                // GOLD_COUNT is kept as a decimal string, so it is parsed to BigInteger, added to
                // and written back.
                GameDataManager.Instance.gameData.GOLD_COUNT =
                    (new BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT) +
                     new BigInteger(goldConfig.glod_gain * 60 * 24 / 2)).ToString();
                break;
            case 2:
                View_getWuQi.Instance.Set_gold(new BigInteger(goldConfig.glod_gain * 60 * 24));
                GameDataManager.Instance.gameData.GOLD_COUNT =
                    (new BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT) +
                     new BigInteger(goldConfig.glod_gain * 60 * 24)).ToString();
                break;
            case 3:
                View_getWuQi.Instance.Set_box(1, false);
                GameDataManager.Instance.gameData.BOX_COUNT++;
                break;
            case 4:
                View_getWuQi.Instance.Set_gold(new BigInteger(goldConfig.glod_gain * 60 * 24 * 2));
                GameDataManager.Instance.gameData.GOLD_COUNT =
                    (new BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT) +
                     new BigInteger(goldConfig.glod_gain * 60 * 24 * 2)).ToString();
                break;
            case 5:
                View_getWuQi.Instance.Set_box(2, false);
                GameDataManager.Instance.gameData.BOX_COUNT += 2;
                break;
            case 6:
                View_getWuQi.Instance.Set_gold(new BigInteger(goldConfig.glod_gain * 60 * 24 * 3));
                GameDataManager.Instance.gameData.GOLD_COUNT =
                    (new BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT) +
                     new BigInteger(goldConfig.glod_gain * 60 * 24 * 3)).ToString();
                break;
            case 7:
                View_getWuQi.Instance.Set_fuWuQi(GameDataManager.Instance.
                    gameData.REWARD_DAY7_WUQI);
                GameDataManager.Instance.gameData.FUWUQI_POOL.Add(GameDataManager.Instance.
                    gameData.REWARD_DAY7_WUQI);
                // Count - 1 is the index of the weapon just appended to FUWUQI_POOL.
                GameDataManager.Instance.gameData.FUWUQI_NEW_POOL.Add(GameDataManager.Instance.gameData.FUWUQI_POOL.Count - 1);
                break;
        }
        GameDataManager.Instance.gameData.DAY_GETED = true;
        // This stamp is what OnEnable compares against: the next day's reward unlocks only once
        // the calendar date differs.
        GameDataManager.Instance.gameData.TIME_DAY_LOGIN = DateTime.Now;

        GameDataManager.Instance.Save();
    }
}
