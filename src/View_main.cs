/*
 * Runs the main menu screen: currency and level labels, an idle-earnings widget, and two
 * sub-panels, one for upgrading the ship and one for managing a pool of weapons. Start wires the
 * click and toggle handlers and subscribes to GameDataManager events, and each event callback
 * rewrites only the labels tied to its value. Upgrades, sales and box openings change gameData,
 * where gold is held as a string and parsed into BigInteger for every comparison, then redraw the
 * affected views and call Save. FUWUQI_ID is the selected index into FUWUQI_POOL, and the shared
 * state that the main view, the weapon panel and the scroller delegate methods all read. While the
 * object is enabled, a coroutine redraws the earnings widget every 10 seconds.
 */
using BigNumber;
using EnhancedUI.EnhancedScroller;
using LFramework;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The class is also the EnhancedScroller delegate, so the weapon list is built from
/// GetNumberOfCells, GetCellViewSize and GetCellView below.
/// </summary>
public class View_main : MonoBehaviourBase, IEnhancedScrollerDelegate
{
    /// <summary>
    /// Set in Awake, so the most recent instance to wake replaces any earlier one.
    /// </summary>
    private static View_main _instance = null;
    public GameObject obj_yaMaXun_icon;
    public GameObject obj_money_icon;
    public GameObject obj_yaMaXun_lock;

    public GameObject startObj;
    public GameObject logo;
    public GameObject day_gold;
    public GameObject bt_timeLevel;
    public Text text_timeMoney;


    public Text text_count_money;

    public Text text_tip_yamaxun;
    public Text text_level_last;
    public Text text_level_current;
    public Text text_level_next;
    public Image bossTag;
    public Image boxTag;
    public Text text_gold_count;
    public Text text_tickets_count;
    public Text text_dimond_count;

    public GameObject bt_money;
    public GameObject bt_set;
    public GameObject bt_loginReward;
    public GameObject bt_rank;
    public GameObject bt_lottery;
    public GameObject redPoint_lottery;
    public GameObject redPoint_wuQi;
    public GameObject redPoint_box;
    public GameObject redPoint_box_3Star;

    public GameObject viewFuWuQi;
    public GameObject viewPlane;
    public Toggle bt_plane;
    public Toggle bt_wuQi;


    public GameObject btShare;
    public GameObject icon_share_money;
    public GameObject tag_up_plane;
    public GameObject tag_up_wuQi;

    public WuQiIcon icon_wuQi;
    public HeXin icon_heXin;

    public GameObject view_MeiRiShouYi;
    public GameObject bt_shouYi_get;
    public GameObject bt_shouYi_get_double;
    public Text text_shoyi_gold;

    public GameObject riChangShouYi;
    public Text riChangShouYi_time;
    public Text riChangShouYi_gold;
    public Image riChangShouYi_bar01;
    public gold_bar_animation riChangShouYi_bar02;

    //wuqi
    public GameObject bt_box;
    public GameObject bt_box_level;

    public Text text_box;
    public Text text_box_level;
    public GameObject text_box_level_lock;
    public Text text_shot_lv;
    public Text text_atk_lv;
    public Text text_shot_count;
    public Text text_atk_count;


    public Button_upgrade bt_shot_up;
    public Button_upgrade bt_atk_up;
    public Text[] text_property_lv;
    public Text[] text_property_count;
    public Text text_box_levelAbount;


    public Button_upgrade[] bt_property_up;
    public Text text_wuqi_price;

    public GameObject bt_sell;
    public EnhancedScroller scroller;
    public EnhancedScrollerCellView cellViewPrefab;
    public ToggleGroup group;

    public GameObject arrow;
    public RectTransform view_bg_wuqi;
    public GameObject[] bg_tiao_wuqi;

    public GameObject sellObj;
    public GameObject box_level_abount;




    /// <summary>
    /// Returns null until Awake has run on an instance.
    /// </summary>
    public static View_main Instance
    {

        get
        {
            return _instance;
        }

    }

    /// <summary>
    /// Tween targets for the level strip. Start fills them from the strip's local y, with x fixed
    /// at 540 and the up position 480 units higher. BtPlaneCallback and ShowWuQiView move the strip
    /// between them.
    /// </summary>
    private Vector3 _level_pos_up;
    private Vector3 _level_pos_down;
    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Start runs as a coroutine. The setup before the yield happens on the first frame, and the
    /// earnings widget, banner and tutorial check follow 0.1 seconds later.
    /// </summary>
    IEnumerator Start()
    {
        if (ironSourceMgr.Instance)
        {
            ironSourceMgr.Instance.LoadInterstitial();
            ironSourceMgr.Instance.ShowInterstitial(ADScene.table_overView);
        }


        // Fills the labels first; the sub-panels are then hidden so the screen opens on the plain
        // main view.
        RefreshMainView();

        bt_rank.SetActive(false);
        viewPlane.SetActive(false);
        viewFuWuQi.SetActive(false);
        // The activity button starts hidden so that EventMoneyStateCallback's activeSelf check
        // treats it as not yet shown and can start its countdown.
        bt_money.SetActive(false);
        obj_yaMaXun_lock.SetActive(false);
        text_timeMoney.gameObject.SetActive(false);


        UGUIEventListener.Get(startObj).onPointerClick += ClickStartCallback;
        UGUIEventListener.Get(view_MeiRiShouYi).onPointerClick += ClickCloseShouYiCallback;
        UGUIEventListener.Get(bt_shouYi_get).onPointerClick += ClickGetShouYiCallback;
        UGUIEventListener.Get(bt_shouYi_get_double).onPointerClick += ClicGetDoubleShouYiCallback;
        UGUIEventListener.Get(riChangShouYi).onPointerClick += ClickGetRiChangCallback;
        UGUIEventListener.Get(bt_set).onPointerClick += ClickSetCallback;
        UGUIEventListener.Get(btShare).onPointerClick += ClickShareCallback;
        UGUIEventListener.Get(bt_money).onPointerClick += ClickMoneyCallback;
        UGUIEventListener.Get(bt_loginReward).onPointerClick += ClickLoginRewardCallback;
        UGUIEventListener.Get(bt_rank).onPointerClick += ClickRankCallback;
        UGUIEventListener.Get(bt_lottery).onPointerClick += ClickLotteryCallback;
        UGUIEventListener.Get(bt_timeLevel).onPointerClick += ClickTimeLevelCallback;

        bt_plane.onValueChanged.AddListener(BtPlaneCallback);
        bt_wuQi.onValueChanged.AddListener(BtWuQiCallback);


        // Each subscription keeps one group of labels in step with gameData, so most values change
        // on screen without a full RefreshMainView.
        GameDataManager.Instance.event_gold_count.AddListener(EventGoldCallback, true);
        GameDataManager.Instance.event_diamond_count.AddListener(EventDiamondCallback, true);
        GameDataManager.Instance.event_tickets_count.AddListener(EventTicketsCallback, true);
        GameDataManager.Instance.event_box_count.AddListener(EventBoxCallback, true);
        GameDataManager.Instance.event_money_state.AddListener(EventMoneyStateCallback, true);
        GameDataManager.Instance.event_money_count.AddListener(EventMoneyCountCallback, true);
        GameDataManager.Instance.event_heXin_id.AddListener(EventHeXinIDCallback, true);




        #region pool子界面
        // The ship buttons upgrade fixed stats. The three property buttons pass row indexes 0 to 2
        // to Property_up, which maps each row to the selected weapon's hasProperty entry.
        bt_shot_up.SetCallback(Bt_shot_up_callback);
        bt_atk_up.SetCallback(Bt_atk_up_callback);


        bt_property_up[0].SetCallback(Bt_property01_up_callback);
        bt_property_up[1].SetCallback(Bt_property02_up_callback);
        bt_property_up[2].SetCallback(Bt_property03_up_callback);


        UGUIEventListener.Get(bt_sell).onPointerClick += ClickSellCallback;

        UGUIEventListener.Get(bt_box).onPointerClick += BtBoxCallback;
        UGUIEventListener.Get(bt_box_level).onPointerClick += BtBoxLevelCallback;
        #endregion
        // The up position lifts the level strip out of the way while a sub-panel covers the lower
        // screen. Both positions are read from the strip's position at Start, so moving it in the
        // scene shifts both.
        _level_pos_up = new Vector3(540,
        text_level_current.transform.parent.localPosition.y + 480,
        0);

        _level_pos_down = new Vector3(540,
               text_level_current.transform.parent.localPosition.y,
               0);

        // The rest of Start waits 0.1 seconds before the first earnings refresh, banner load and
        // tutorial check.
        yield return new WaitForSeconds(0.1f);
        RefreshRiChangShouYi();
        ShowBanner();
        ShowTeach();



    }



    /// <summary>
    /// On first activation this runs before Start, so RefreshMainView and ShowTeach run twice then.
    /// The GameDataManager check keeps an early enable from reading missing data.
    /// </summary>
    private void OnEnable()
    {
        if (PlayerManager.Instance && PlayerManager.Instance.player)
        {
            PlayerManager.Instance.player.uiAnimation.SetAnimation(PlayerUIAnimationType.normal);
        }


        // Starts the 10-second earnings refresh loop on every enable.
        StartCoroutine(RiChangAI());

        if (GameDataManager.Instance != null)
        {
            RefreshMainView();
        }

        ShowBanner();

        ShowTeach();


    }

    /// <summary>
    /// Shows the lottery button only once more than 5 levels are unlocked, then runs a one-time
    /// tutorial step tied to the current unlocked level.
    /// </summary>
    void ShowTeach()
    {
        if (GameDataManager.Instance != null)
        {
            bt_lottery.SetActive(GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT > 5);
        }

        // The PlayerPrefs key "teachbt" plus the level marks that level's tutorial as done, so
        // each step is offered once per level number.
        if (View_teach_bt.Instance && !PlayerPrefs.HasKey("teachbt" + GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT))
        {

            // Returns before the key is written while the login reward view is open, so the step
            // is tried again on the next call.
            if (UIMananger.Instance.view_loginReward.activeSelf)
            {
                return;
            }



            // The key is stored before the switch, so a step whose own condition fails is not
            // retried later.
            PlayerPrefs.SetInt("teachbt" + GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT, 0);
            switch (GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT)
            {
                case 2:
                    // At level 2 the hint only appears if the activity button is already visible;
                    // otherwise this level's chance has been used up.
                    if (bt_money.activeSelf)
                    {
                        View_teach_bt.Instance.SetTeach(6);
                    }
                    break;
                case 3:
                    View_teach.Instance.SetTeach(0, false);
                    break;

                case 5:
                    // Makes sure at least one box exists before the box tutorial at level 5 points
                    // at it.
                    if (GameDataManager.Instance.gameData.BOX_COUNT < 1)
                    {
                        GameDataManager.Instance.gameData.BOX_COUNT = 1;
                    }
                    View_teach.Instance.SetTeach(4, false);
                    break;
                case 6:
                    View_teach_bt.Instance.SetTeach(4);
                    break;
                case 10:
                    View_teach.Instance.SetTeach(5, false);
                    break;
            }
        }
    }

    /// <summary>
    /// Loads the main-view banner when the ad manager exists; OnDisable destroys the same banner
    /// scene.
    /// </summary>
    void ShowBanner()
    {
        if (ironSourceMgr.Instance)
        {
            ironSourceMgr.Instance.LoadBanner(ADScene.banner_mainView);
        }
    }

    /// <summary>
    /// Pairs with OnEnable: the banner is destroyed whenever the main view is hidden, for example
    /// when a level starts.
    /// </summary>
    private void OnDisable()
    {
        StopCoroutine(RiChangAI());
        if (ironSourceMgr.Instance)
        {
            ironSourceMgr.Instance.DestroyBanner(ADScene.banner_mainView);
        }
    }

    /// <summary>
    /// Writes the new gold string and redraws the whole main view, which also recomputes both
    /// upgrade marks. It does not save; each caller calls Save itself.
    /// </summary>
    void SetAccountGold(string p_goldCount)
    {
        GameDataManager.Instance.gameData.GOLD_COUNT = p_goldCount;
        RefreshMainView();
    }

    /// <summary>
    /// Rebuilds every main-view label from gameData. Money is shown with two decimals, so 1.5
    /// becomes "$1.50".
    /// </summary>
    void RefreshMainView()
    {
        text_count_money.text = string.Format("${0}", GameDataManager.Instance.gameData.MONEY_COUNT.ToString("0.00"));

        text_gold_count.text = God.Instance.BigIntToString(new BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT));
        text_dimond_count.text = God.Instance.BigIntToString(new BigInteger(GameDataManager.Instance.gameData.DIAMOND_COUNT));
        text_tickets_count.text = God.Instance.BigIntToString(new BigInteger(GameDataManager.Instance.gameData.TICKETS_COUNT));

        text_level_current.text = GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT.ToString();
        text_level_last.text = (GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT - 1).ToString();
        text_level_next.text = (GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT + 1).ToString();



        // The previous-level box hides at level 1. The next-level box hides once the level reaches
        // the number of level config rows, so with 30 rows it hides at 30.
        text_level_last.transform.parent.gameObject.SetActive(GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT != 1);
        text_level_next.transform.parent.gameObject.SetActive(GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT < ConfigLoadManager.levelConfig.dict.Count);

        bossTag.gameObject.SetActive(ConfigLoadManager.levelConfig.GetData(GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT).bossid != 0);

        // Marks the box reward every 50 levels. At level 100 the tag sits on the current label,
        // and at 99 (99 % 50 == 49) it sits on the next label.
        if (GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT > 0 &&
            GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT % 50 == 0)
        {
            // Copies a world position, so the tag lands exactly over the chosen label wherever the
            // strip currently is.
            boxTag.transform.position = text_level_current.transform.position;
            boxTag.gameObject.SetActive(true);
        }
        else if (GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT > 0 &&
         GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT % 50 == 49)
        {
            boxTag.transform.position = text_level_next.transform.position;
            boxTag.gameObject.SetActive(true);
        }
        else
        {
            boxTag.gameObject.SetActive(false) ;
        }



        icon_wuQi.SetIcon((WuQiType)GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_TYPE);
        icon_heXin.SetHeXin(GameDataManager.Instance.gameData.HEXIN_ID);

        BigInteger now_gold = new BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT);

        PlayerConfig playerConfig_shot = ConfigLoadManager.playerConfig.GetData(GameDataManager.Instance.gameData.PLAYER_SHOTSPEED_LV);
        PlayerConfig playerConfig_atk = ConfigLoadManager.playerConfig.GetData(GameDataManager.Instance.gameData.PLAYER_ATK_LV);


        // Config rows are read at the current levels. The plane mark shows when gold covers either
        // the attack price or the shot-speed price in those rows.
        if (now_gold >= new BigInteger(playerConfig_atk.atkPrice) || now_gold >= new BigInteger(playerConfig_shot.shotPrice))
        {
            tag_up_plane.SetActive(true);
        }
        else
        {
            tag_up_plane.SetActive(false);
        }


        //武器界面--------------
        tag_up_wuQi.SetActive(false);
        // Scans the selected weapon's properties: 0 attack, 1 strength (priced by
        // price_shotSpeed), 2 cost level and 3 earnings level. Prices for 2 and 3 come from
        // goldConfig.
        FuWuQiProperty fuWuQiProperty = GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID];
        GoldConfig gold_config = null;
        ConfigFuWuQi fuwuqi_config = null;
        BigInteger price = 0;
        for (int i = 0; i < fuWuQiProperty.hasProperty.Length; i++)
        {

            switch (fuWuQiProperty.hasProperty[i])
            {
                case 0:
                    fuwuqi_config = PlayerManager.Instance.GetConfigWuQi(fuWuQiProperty.PROPERTY_TYPE, fuWuQiProperty.PROPERTY_ATK_LV);
                    price = new BigInteger(fuwuqi_config.price_atk);
                    break;
                case 1:
                    fuwuqi_config = PlayerManager.Instance.GetConfigWuQi(fuWuQiProperty.PROPERTY_TYPE, fuWuQiProperty.PROPERTY_STRENGTH_LV);
                    price = new BigInteger(fuwuqi_config.price_shotSpeed);
                    break;
                case 2:
                    gold_config = ConfigLoadManager.goldConfig.GetData(fuWuQiProperty.PROPERTY_COST_LV);
                    price = new BigInteger(gold_config.value_expend);
                    break;
                case 3:
                    gold_config = ConfigLoadManager.goldConfig.GetData(fuWuQiProperty.PROPERTY_EARNINGS_LV);
                    price = new BigInteger(gold_config.gain_expend);
                    break;
            }
            // The first affordable property turns the weapon mark on and returns from
            // RefreshMainView. This loop is the last step, so nothing after it is skipped.
            if (now_gold >= price)
            {
                tag_up_wuQi.SetActive(true);
                return;
            }
        }

    }

    /// <summary>
    /// Lights the lottery dot while fewer than 3 free-ad draws are used, or once more than 6 hours
    /// have passed since LOTTERY_TIME_FREE. With 3 draws used and 7 hours gone, the dot still
    /// shows.
    /// </summary>
    void EventLotteryCallback()
    {
        if (GameDataManager.Instance.gameData.LOTTERY_TIMES_FREE_ADS < 3
            || (System.DateTime.Now - GameDataManager.Instance.gameData.LOTTERY_TIME_FREE).TotalHours > 6)
        {
            redPoint_lottery.SetActive(true);
        }
        else
        {
            redPoint_lottery.SetActive(false);
        }
    }

    /// <summary>
    /// Redraws both box counts and the red dots that point at unopened boxes. It also re-checks the
    /// lottery dot, so a box change refreshes that too.
    /// </summary>
    void EventBoxCallback()
    {

        text_box.text = GameDataManager.Instance.gameData.BOX_COUNT.ToString();
        text_box_level.text = GameDataManager.Instance.gameData.BOX_COUNT_3STAR.ToString();


        // The lock label and the 3-star count are mutually exclusive: the lock shows at zero or
        // below, and the count shows otherwise.
        text_box_level_lock.SetActive(GameDataManager.Instance.gameData.BOX_COUNT_3STAR <= 0);
        text_box_level.gameObject.SetActive(GameDataManager.Instance.gameData.BOX_COUNT_3STAR > 0);

        EventLotteryCallback();

        // The weapon tab dot shows if either box type is available, and each box button has its
        // own dot.
        if (GameDataManager.Instance.gameData.BOX_COUNT > 0
            || GameDataManager.Instance.gameData.BOX_COUNT_3STAR > 0)
        {
            redPoint_wuQi.SetActive(true);
        }
        else
        {
            redPoint_wuQi.SetActive(false);
        }
        redPoint_box.SetActive(GameDataManager.Instance.gameData.BOX_COUNT > 0);
        redPoint_box_3Star.SetActive(GameDataManager.Instance.gameData.BOX_COUNT_3STAR > 0);
    }

    /// <summary>
    /// Runs every second through InvokeRepeating and shows time left as whole hours, minutes and
    /// seconds. With 1 day 2 hours 5 minutes 9 seconds left, it shows "26:5:9", since only the
    /// hours are truncated from the total and the rest are unpadded.
    /// </summary>
    void ActiveMoneyTime()
    {
        var span = GameDataManager.Instance.gameData.ACTIVITE_ENDTIME_MONEY - System.DateTime.Now;

        text_timeMoney.text = string.Format("{0}:{1}:{2}", (int)span.TotalHours, span.Minutes, span.Seconds);

        // The label is written before this check. On the tick where the end time passes, the same
        // call hides it, stops the repeat and calls God.Instance.CutActivite.
        if (GameDataManager.Instance.gameData.ACTIVITE_ENDTIME_MONEY <= System.DateTime.Now)
        {
            // CancelInvoke matches by method name, so renaming ActiveMoneyTime needs this string
            // and the InvokeRepeating call changed too.
            CancelInvoke("ActiveMoneyTime");
            bt_money.SetActive(false);
            text_timeMoney.gameObject.SetActive(false);

            God.Instance.CutActivite();

        }
    }


    /// <summary>
    /// The share-for-money icon shows only when the activity button is visible, fewer than 3 money
    /// shares are used, the last share was not today, and one more 0.33 would stay within
    /// MONEY_COUNT_LIMIT. At 9.80 with a limit of 10, 10.13 is over the limit, so the icon hides.
    /// ClickShareCallback branches on this icon.
    /// </summary>
    void EventMoneyCountCallback()
    {
        if (bt_money.activeSelf)
        {
            if (GameDataManager.Instance.gameData.SHARE_TIMES_MONEY >= 3 || GameDataManager.Instance.gameData.SHARE_TIME.Date == System.DateTime.Now.Date
                || GameDataManager.Instance.gameData.MONEY_COUNT + 0.33f > GameDataManager.Instance.gameData.MONEY_COUNT_LIMIT)
            {
                icon_share_money.SetActive(false);
            }
            else
            {
                icon_share_money.SetActive(true);
            }
        }
        else
        {
            icon_share_money.SetActive(false);
        }

        text_count_money.text = string.Format("${0}", GameDataManager.Instance.gameData.MONEY_COUNT.ToString("0.00"));
    }

    void EventHeXinIDCallback()
    {
        icon_heXin.SetHeXin(GameDataManager.Instance.gameData.HEXIN_ID);
    }

    /// <summary>
    /// When the activity is on and its button is still hidden, the button and countdown start only
    /// if an end time is set and still ahead. Otherwise God.Instance.CutActivite is called. The
    /// activeSelf guard keeps repeated events from stacking a second InvokeRepeating.
    /// </summary>
    void EventMoneyStateCallback()
    {
        if (GameDataManager.Instance.gameData.ACTIVITE_MONEY_STATE)
        {
            if (bt_money.activeSelf == false)
            {
                if (GameDataManager.Instance.gameData.ACTIVITE_ENDTIME_MONEY != DateTime.MinValue
                    && DateTime.Now < GameDataManager.Instance.gameData.ACTIVITE_ENDTIME_MONEY
                    )
                {
                    bt_money.SetActive(true);
                    text_timeMoney.gameObject.SetActive(true);
                    // A first delay of 0 draws the countdown at once, then every second after
                    // that.
                    InvokeRepeating("ActiveMoneyTime", 0, 1);
                }
                else
                {
                    God.Instance.CutActivite();
                }
            }


            // Type 0 shows the lock overlay and the money icon. Any other type shows the second
            // icon instead.
            if (GameDataManager.Instance.gameData.activiteType == 0)
            {
                obj_yaMaXun_lock.SetActive(true);
                // The day count is clamped to 1 to 10 before it goes into the localized format
                // string. Half a day left shows 1, 3 days 5 hours shows 3, and 15 days shows 10.
                text_tip_yamaxun.text = string.Format(God.Instance.GetString(125), Mathf.Clamp((GameDataManager.Instance.gameData.ACTIVITE_ENDTIME_MONEY - System.DateTime.Now).Days, 1, 10).ToString());
                obj_yaMaXun_icon.SetActive(false);
                obj_money_icon.SetActive(true);
            }
            else
            {
                obj_yaMaXun_lock.SetActive(false);
                obj_yaMaXun_icon.SetActive(true);
                obj_money_icon.SetActive(false);
            }

        }

        // Runs whether or not the state is on, so the share icon and money label always follow a
        // state change.
        EventMoneyCountCallback();
    }

    /// <summary>
    /// Gold changes also re-check the lottery dot.
    /// </summary>
    void EventGoldCallback()
    {
        text_gold_count.text = God.Instance.BigIntToString(new BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT));
        EventLotteryCallback();
    }
    void EventDiamondCallback()
    {
        text_dimond_count.text = God.Instance.BigIntToString(new BigInteger(GameDataManager.Instance.gameData.DIAMOND_COUNT));
    }
    void EventTicketsCallback()
    {
        text_tickets_count.text = God.Instance.BigIntToString(new BigInteger(GameDataManager.Instance.gameData.TICKETS_COUNT));
    }

    /// <summary>
    /// Start doubles as a back button. If a sub-panel is open it closes that panel, with a 50%
    /// chance of an interstitial (Random.Range(0, 100) gives 0 to 99, and below 50 is half). Only
    /// with both panels closed does it start the current level.
    /// </summary>
    void ClickStartCallback(PointerEventData p_eventData)
    {
        if (viewFuWuQi.activeSelf)
        {
            if (UnityEngine.Random.Range(0, 100) < 50)
            {
                ironSourceMgr.Instance.ShowInterstitial(ADScene.table_overView);
            }
            ShowWuQiView(false);
            // Setting isOn also fires BtWuQiCallback(false) if the toggle was on. That call finds
            // the panel already inactive, so the ShowWuQiView guard makes it a no-op apart from
            // the click sound.
            bt_wuQi.isOn = false;
        }
        else if (viewPlane.activeSelf)
        {
            if (UnityEngine.Random.Range(0, 100) < 50)
            {
                ironSourceMgr.Instance.ShowInterstitial(ADScene.table_overView);
            }

            ShowPlane(false);
            // Setting isOn to false fires BtPlaneCallback(false) if the toggle was on, which
            // restores the logo and tweens the level strip back down.
            bt_plane.isOn = false;

            PlayerManager.Instance.player.uiAnimation.SetAnimation(PlayerUIAnimationType.normal);
        }
        else
        {
            // The main view is hidden first, which also triggers OnDisable and removes the banner
            // before the level and game view come up.
            UIMananger.Instance.view_main.SetActive(false);
            LevelManager.Instance.EnterLevel(GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT);
            UIMananger.Instance.view_game.SetActive(true);
        }

    }


    /// <summary>
    /// Opening the plane panel redraws its stats, hides the logo and daily-gold block, and plays
    /// the player's ui02 pose. Closing reverses each step. The strip tween takes 1 second in local
    /// space.
    /// </summary>
    void BtPlaneCallback(bool p_on)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        if (p_on)
        {
            RefreshPlaneView();

            day_gold.SetActive(false);
            logo.SetActive(false);
            PlayerManager.Instance.player.uiAnimation.SetAnimation(PlayerUIAnimationType.ui02);
            iTween.MoveTo(text_level_current.transform.parent.gameObject, iTween.Hash("position",
                _level_pos_up, "time", 1, "islocal", true));
        }
        else
        {
            logo.SetActive(true);
            day_gold.SetActive(true);

            iTween.MoveTo(text_level_current.transform.parent.gameObject, iTween.Hash("position",
            _level_pos_down, "time", 1, "islocal", true));

            PlayerManager.Instance.player.uiAnimation.SetAnimation(PlayerUIAnimationType.normal);
        }
        ShowPlane(p_on);

    }

    /// <summary>
    /// The earnings widget and the plane panel share screen space, so one is shown exactly when the
    /// other is hidden.
    /// </summary>
    void ShowPlane(bool p_on)
    {
        viewPlane.SetActive(p_on);
        riChangShouYi.SetActive(!p_on);
    }

    /// <summary>
    /// ShowPlane(false) hides only the plane panel and shows the earnings widget again; it does not
    /// change bt_plane.isOn.
    /// </summary>
    void BtWuQiCallback(bool p_on)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        ShowWuQiView(p_on);
        if (viewPlane.activeSelf)
        {
            ShowPlane(false);

        }
    }

    /// <summary>
    /// The activeSelf checks make repeated calls no-ops, so the tween, the refresh and the pose
    /// reset only run when the panel actually changes state.
    /// </summary>
    void ShowWuQiView(bool p_active)
    {
        if (p_active)
        {
            if (!viewFuWuQi.activeSelf)
            {
                day_gold.SetActive(false);
                logo.SetActive(false);
                // The panel is made active before RefreshWuQiView reloads the scroller and lays
                // out its properties.
                viewFuWuQi.SetActive(p_active);
                RefreshWuQiView();

                iTween.MoveTo(text_level_current.transform.parent.gameObject, iTween.Hash("position",
                    _level_pos_up, "time", 1, "islocal", true));
            }
        }
        else
        {
            if (viewFuWuQi.activeSelf)
            {
                logo.SetActive(true);
                day_gold.SetActive(true);
                viewFuWuQi.SetActive(p_active);

                iTween.MoveTo(text_level_current.transform.parent.gameObject, iTween.Hash("position",
                _level_pos_down, "time", 1, "islocal", true));

                PlayerManager.Instance.player.uiAnimation.SetAnimation(PlayerUIAnimationType.normal);
            }

        }
    }



    void ClickSetCallback(PointerEventData p_eventData)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        UIMananger.Instance.view_set.gameObject.SetActive(true);
    }

    /// <summary>
    /// icon_share_money is set by EventMoneyCountCallback, so the same button opens the money-share
    /// view or shares a screenshot depending on that state.
    /// </summary>
    void ClickShareCallback(PointerEventData p_data)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        if (icon_share_money.activeSelf)
        {
            //分享领钱
            UIMananger.Instance.view_share.SetActive(true);
        }
        else
        {
            //分享截图
            Rank_grade_shareMgr.Instance.Share();
        }

    }

    /// <summary>
    /// Opens the view for activity type 0 or 1; any other type does nothing.
    /// </summary>
    void ClickMoneyCallback(PointerEventData p_data)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        if (GameDataManager.Instance.gameData.activiteType == 0)//红包
        {
            View_money.Instance.Show(false);
        }
        else if (GameDataManager.Instance.gameData.activiteType == 1)//电玩
        {
            View_yamaxun.Instance.Show(false);
        }
    }

    void ClickLoginRewardCallback(PointerEventData p_data)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        UIMananger.Instance.view_loginReward.gameObject.SetActive(true);
    }

    void ClickRankCallback(PointerEventData p_data)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
    }

    void ClickLotteryCallback(PointerEventData p_data)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        UIMananger.Instance.view_lottery.gameObject.SetActive(true);
    }

    void ClickTimeLevelCallback(PointerEventData p_eventData)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        UIMananger.Instance.view_timeLevel.SetActive(true);
    }

    /// <summary>
    /// 有收益时自动弹出每日收益界面
    /// </summary>
    public void RiChangShow_auto()
    {
        // Called from outside this class; opens the earnings view only when there is something to
        // collect, and plays the click sound as a click would.
        if (CalcShouYiCount() > 0)
        {
            ClickGetRiChangCallback(null);
        }

    }

    /// <summary>
    /// Shows the amount collectable right now and hides both collect buttons when it is zero. The
    /// amount is computed twice, so the second call can include one more 10-second block than the
    /// label.
    /// </summary>
    void ClickGetRiChangCallback(PointerEventData p_eventData)
    {

        AudioManager.Instance.Play("Sound_ui_dianji");
        text_shoyi_gold.text = God.Instance.GetString(18) + " " + God.Instance.BigIntToString(CalcShouYiCount());
        view_MeiRiShouYi.SetActive(true);
        if (CalcShouYiCount() <= 0)
        {
            bt_shouYi_get.SetActive(false);
            bt_shouYi_get_double.SetActive(false);
        }
        else
        {
            bt_shouYi_get.SetActive(true);
            bt_shouYi_get_double.SetActive(true);
        }

        // Under this ad-manager state the paid option is hidden, and the single collect button
        // moves to x = 0 to sit centred.
        if (ironSourceMgr.Instance._videoHuawei && !ironSourceMgr.Instance._viewLock)
        {
            bt_shouYi_get_double.SetActive(false);
            bt_shouYi_get.transform.SetLocalPositionX(0);
        }

    }

    /// <summary>
    /// Idle earnings build up for at most 24 hours since TIME_GET_GOLD_LAST. After 10 h 30 min the
    /// label shows "13:30" left and the bar fills 630 / 1440 = 0.4375. Once 24 hours have passed it
    /// shows "00:00" with a full bar.
    /// </summary>
    void RefreshRiChangShouYi()
    {
        if (GameDataManager.Instance == null)
        {
            return;
        }

        var span = System.DateTime.Now - GameDataManager.Instance.gameData.TIME_GET_GOLD_LAST;

        if (span.TotalHours >= 24)
        {
            span = new TimeSpan(24, 0, 0);
        }

        var showSpan = new TimeSpan(24, 0, 0) - span;

        riChangShouYi_time.text = string.Format("{0}:{1}", showSpan.Hours.ToString("00"), showSpan.Minutes.ToString("00"));

        riChangShouYi_bar01.fillAmount = (float)span.TotalMinutes / 1440;//24小时

        GoldConfig goldConfig = ConfigLoadManager.goldConfig.GetData(GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_EARNINGS_LV);
        // glod_gain / 6 is earned per full 10-second block, and the (int) cast drops any partial
        // block, so 95 seconds counts as 9 blocks. This formula must match CalcShouYiCount, which
        // decides what is actually paid.
        BigInteger gold_count = goldConfig.glod_gain / 6 * (int)(span.TotalSeconds / 10);

        riChangShouYi_gold.text = God.Instance.BigIntToString(gold_count);
        riChangShouYi_bar02.Reset();
    }

    /// <summary>
    /// The 10-second wait matches the earning block size, so each refresh can show at most one new
    /// block.
    /// </summary>
    IEnumerator RiChangAI()
    {
        while (true)
        {
            RefreshRiChangShouYi();
            yield return new WaitForSeconds(10);
        }

    }

    /// <summary>
    /// Same 24-hour cap and per-10-second formula as RefreshRiChangShouYi, but it returns the
    /// amount instead of drawing it.
    /// </summary>
    private BigInteger CalcShouYiCount()
    {
        var span = System.DateTime.Now - GameDataManager.Instance.gameData.TIME_GET_GOLD_LAST;

        if (span.TotalHours >= 24)
        {
            span = new TimeSpan(24, 0, 0);
        }
        GoldConfig goldConfig = ConfigLoadManager.goldConfig.GetData(GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_EARNINGS_LV);

        return goldConfig.glod_gain / 6 * (int)(span.TotalSeconds / 10);
    }

    /// <summary>
    /// p_bei multiplies the collected amount: 1 for a normal collect and 3 after a reward video.
    /// The amount is read before TIME_GET_GOLD_LAST is reset to now, and the reset is saved before
    /// the widget is redrawn from zero.
    /// </summary>
    void GetShouYiGold(int p_bei)
    {
        BigInteger gold_count = CalcShouYiCount() * p_bei;

        GoldAnimation.Instance.CreatedGold_MainView(gold_count);
        RefreshMainView();
        GameDataManager.Instance.gameData.TIME_GET_GOLD_LAST = System.DateTime.Now;

        GameDataManager.Instance.Save();

        view_MeiRiShouYi.SetActive(false);

        RefreshRiChangShouYi();
    }
    void ClickCloseShouYiCallback(PointerEventData p_eventData)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        view_MeiRiShouYi.SetActive(false);
    }
    void ClickGetShouYiCallback(PointerEventData p_eventData)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        GetShouYiGold(1);

    }

    /// <summary>
    /// Shows a reward video. Its completion callback grants the multiplied collect; nothing is paid
    /// here.
    /// </summary>
    void ClicGetDoubleShouYiCallback(PointerEventData p_eventData)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        ironSourceMgr.Instance.ShowRewardVideo(ADScene.rewardVideo_mainView, ADfinishCallback);
    }

    /// <summary>
    /// Adapts the no-argument completion callback to AdCloseCallback with award set to true. The
    /// reward is paid whenever the ad manager calls it.
    /// </summary>
    void ADfinishCallback()
    {
        AdCloseCallback(string.Empty, string.Empty, true);
    }

    /// <summary>
    /// award is only false if a caller passes false; scene and name are not used.
    /// </summary>
    void AdCloseCallback(string scene, string name, bool award)
    {
        if (award)
        {
            GetShouYiGold(3);
        }
    }



    #region 战机




    /// <summary>
    /// Shows attack and shot-speed levels, values and next-level prices. The shot value is
    /// shotSpeed multiplied by 10. Each button gets state 2 once its level reaches the number of
    /// player config rows, and 1 otherwise.
    /// </summary>
    void RefreshPlaneView()
    {
        //战机
        PlayerConfig playerConfig_shot = ConfigLoadManager.playerConfig.GetData(GameDataManager.Instance.gameData.PLAYER_SHOTSPEED_LV);
        PlayerConfig playerConfig_atk = ConfigLoadManager.playerConfig.GetData(GameDataManager.Instance.gameData.PLAYER_ATK_LV);

        text_atk_lv.text = string.Format(God.Instance.GetString(5) + "（Lv.{0}）", GameDataManager.Instance.gameData.PLAYER_ATK_LV.ToString());
        text_atk_count.text = God.Instance.BigIntToString(new BigInteger(playerConfig_atk.atk));


        text_shot_lv.text = string.Format(God.Instance.GetString(4) + "（Lv.{0}）", GameDataManager.Instance.gameData.PLAYER_SHOTSPEED_LV.ToString());
        text_shot_count.text = (playerConfig_shot.shotSpeed * 10).ToString();


        int state = 1;
        if (GameDataManager.Instance.gameData.PLAYER_SHOTSPEED_LV >= ConfigLoadManager.playerConfig.dict.Count)
        {
            state = 2;
        }

        bt_atk_up.Set(GameDataManager.Instance.gameData.PLAYER_ATK_LV >= ConfigLoadManager.playerConfig.dict.Count ? 2 : 1, new BigInteger(playerConfig_atk.atkPrice));

        bt_shot_up.Set(state, new BigInteger(playerConfig_shot.shotPrice));
    }


    /// <summary>
    /// Buys one shot-speed level if gold covers the current row's shotPrice. Gold is deducted
    /// through SetAccountGold, which redraws the main view, then the level rises, the panel redraws
    /// and everything is saved.
    /// </summary>
    void Bt_shot_up_callback()
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        PlayerConfig playerConfig = ConfigLoadManager.playerConfig.GetData(GameDataManager.Instance.gameData.PLAYER_SHOTSPEED_LV);

        BigInteger haveGold = new BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT);
        BigInteger need_gold = new BigInteger(playerConfig.shotPrice);

        if (haveGold >= need_gold)
        {
            EffectManager.Instance.Play("MagicSoftmuzzleFire", text_shot_count.transform.position);
            AudioManager.Instance.Play("Prop");
            haveGold = haveGold - need_gold;

            SetAccountGold(haveGold.ToString());
            GameDataManager.Instance.gameData.PLAYER_SHOTSPEED_LV++;


            RefreshPlaneView();

            GameDataManager.Instance.Save();
        }
    }
    /// <summary>
    /// Same flow as the shot upgrade, using PLAYER_ATK_LV and atkPrice.
    /// </summary>
    void Bt_atk_up_callback()
    {
        AudioManager.Instance.Play("Sound_ui_dianji");

        PlayerConfig playerConfig = ConfigLoadManager.playerConfig.GetData(GameDataManager.Instance.gameData.PLAYER_ATK_LV);

        BigInteger haveGold = new BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT);
        BigInteger need_gold = new BigInteger(playerConfig.atkPrice);

        if (haveGold >= need_gold)
        {
            EffectManager.Instance.Play("MagicSoftmuzzleFire", text_atk_count.transform.position);
            AudioManager.Instance.Play("Prop");

            haveGold = haveGold - need_gold;

            SetAccountGold(haveGold.ToString());
            GameDataManager.Instance.gameData.PLAYER_ATK_LV++;
            RefreshPlaneView();

            GameDataManager.Instance.Save();
        }
    }




    #endregion


    #region 武器



    /// <summary>
    /// Reloads the list from FUWUQI_POOL and scrolls to the selected weapon. The sell button needs
    /// more than one weapon, so selling can never empty the pool. The arrow appears once there are
    /// more than 5.
    /// </summary>
    void RefreshWuQiView()
    {
        scroller.Delegate = this;
        scroller.ReloadData();
        JumpIndex();

        RefreshWuQiProperty();
        bt_sell.gameObject.SetActive(GameDataManager.Instance.gameData.FUWUQI_POOL.Count > 1);
        arrow.SetActive(GameDataManager.Instance.gameData.FUWUQI_POOL.Count > 5);
    }

    /// <summary>
    /// Lays out the selected weapon's property rows. The box button shows only with boxes in stock,
    /// and the sell area returns in place of the 3-star preview that BtBoxLevelCallback may have
    /// opened.
    /// </summary>
    void RefreshWuQiProperty()
    {
        bt_box.SetActive(GameDataManager.Instance.gameData.BOX_COUNT > 0);
        sellObj.SetActive(true);
        box_level_abount.SetActive(false);

        FuWuQiProperty fuWuQiProperty = GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID];
        text_wuqi_price.text = God.Instance.BigIntToString(new BigInteger(fuWuQiProperty.PROPERTY_SELL_PRICE));

        // Rows and buttons beyond hasProperty.Length are hidden; the arrays are indexed up to 3.
        for (int i = 0; i < 3; i++)
        {
            text_property_lv[i].gameObject.SetActive(i < fuWuQiProperty.hasProperty.Length);
            bt_property_up[i].gameObject.SetActive(i < fuWuQiProperty.hasProperty.Length);
        }

        // Shows the next multiple of 50 above the current level. Level 73 gives 73 / 50 * 50 + 50
        // = 100, and level 100 gives 150.
        text_box_levelAbount.text = string.Format(God.Instance.GetString(62), GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT / 50 * 50 + 50);

        for (int i = 0; i < bg_tiao_wuqi.Length; i++)
        {
            bg_tiao_wuqi[i].SetActive(i < fuWuQiProperty.hasProperty.Length);
        }

        // Background height and box-button position follow the row count: heights 280, 415 and 580
        // with button y 54, 186 and 349 for 1, 2 and 3 rows, each paired with a player pose.
        switch (fuWuQiProperty.hasProperty.Length)
        {
            case 1:
                view_bg_wuqi.sizeDelta = new Vector2(1007, 280);
                PlayerManager.Instance.player.uiAnimation.SetAnimation(PlayerUIAnimationType.ui04);
                bt_box.GetComponent<RectTransform>().anchoredPosition = new Vector2(-369, 54);
                break;
            case 2:
                view_bg_wuqi.sizeDelta = new Vector2(1007, 415);
                bt_box.GetComponent<RectTransform>().anchoredPosition = new Vector2(-369, 186);
                PlayerManager.Instance.player.uiAnimation.SetAnimation(PlayerUIAnimationType.ui03);
                break;
            case 3:
                view_bg_wuqi.sizeDelta = new Vector2(1007, 580);
                bt_box.GetComponent<RectTransform>().anchoredPosition = new Vector2(-369, 349);
                PlayerManager.Instance.player.uiAnimation.SetAnimation(PlayerUIAnimationType.ui02);
                break;

        }

        GoldConfig gold_config = null;
        ConfigFuWuQi fuwuqi_config = null;




        for (int i = 0; i < fuWuQiProperty.hasProperty.Length; i++)
        {
            int state = 1;

            switch (fuWuQiProperty.hasProperty[i])
            {
                case 0:
                    fuwuqi_config = PlayerManager.Instance.GetConfigWuQi(fuWuQiProperty.PROPERTY_TYPE, fuWuQiProperty.PROPERTY_ATK_LV);
                    text_property_lv[i].text = string.Format(God.Instance.GetString(5) + "(Lv.{0})", fuWuQiProperty.PROPERTY_ATK_LV);
                    text_property_count[i].text = God.Instance.BigIntToString(new BigInteger(fuwuqi_config.atk));

                    // Attack and strength are capped per weapon type by limitConfigM. Cost and
                    // earnings below are capped by the number of goldConfig rows.
                    if (fuWuQiProperty.PROPERTY_ATK_LV >= ConfigLoadManager.limitConfigM.GetData(fuWuQiProperty.PROPERTY_TYPE).firepower_highest)
                    {
                        state = 2;
                    }
                    bt_property_up[i].Set(state, new BigInteger(fuwuqi_config.price_atk));

                    break;
                case 1:
                    fuwuqi_config = PlayerManager.Instance.GetConfigWuQi(fuWuQiProperty.PROPERTY_TYPE, fuWuQiProperty.PROPERTY_STRENGTH_LV);
                    text_property_lv[i].text = string.Format(God.Instance.GetString(7) + "(Lv.{0})", fuWuQiProperty.PROPERTY_STRENGTH_LV);
                    text_property_count[i].text = God.Instance.BigIntToString(new BigInteger(fuwuqi_config.shotSpeed));

                    if (fuWuQiProperty.PROPERTY_STRENGTH_LV >= ConfigLoadManager.limitConfigM.GetData(fuWuQiProperty.PROPERTY_TYPE).strength_highest)
                    {
                        state = 2;
                    }
                    bt_property_up[i].Set(state, new BigInteger(fuwuqi_config.price_shotSpeed));
                    break;
                case 2:
                    gold_config = ConfigLoadManager.goldConfig.GetData(fuWuQiProperty.PROPERTY_COST_LV);
                    text_property_lv[i].text = string.Format(God.Instance.GetString(11) + "(Lv.{0})", fuWuQiProperty.PROPERTY_COST_LV);
                    text_property_count[i].text = God.Instance.BigIntToString(new BigInteger(gold_config.glod_value));

                    if (fuWuQiProperty.PROPERTY_COST_LV >= ConfigLoadManager.goldConfig.dict.Count)
                    {
                        state = 2;
                    }
                    bt_property_up[i].Set(state, new BigInteger(gold_config.value_expend));

                    break;
                case 3:
                    gold_config = ConfigLoadManager.goldConfig.GetData(fuWuQiProperty.PROPERTY_EARNINGS_LV);
                    text_property_lv[i].text = string.Format(God.Instance.GetString(13) + "(Lv.{0})", fuWuQiProperty.PROPERTY_EARNINGS_LV);
                    text_property_count[i].text = God.Instance.BigIntToString(new BigInteger(gold_config.glod_gain));

                    if (fuWuQiProperty.PROPERTY_EARNINGS_LV >= ConfigLoadManager.goldConfig.dict.Count)
                    {
                        state = 2;
                    }
                    bt_property_up[i].Set(state, new BigInteger(gold_config.gain_expend));

                    break;

            }
        }

        // Runs last, so under this ad-manager state it hides the box button even when boxes are in
        // stock.
        if (ironSourceMgr.Instance._videoHuawei && !ironSourceMgr.Instance._viewLock)
        {
            bt_box.SetActive(false);
        }
    }

    /// <summary>
    /// p_index is the row on screen, and hasProperty[p_index] picks which level to raise. A
    /// purchase deducts the price and adds half of it to the weapon's sell price: 100 plus half of
    /// a 250 cost gives 225. The panel redraw and Save run even when gold was short.
    /// </summary>
    void Property_up(int p_index)
    {

        AudioManager.Instance.Play("Sound_ui_dianji");
        FuWuQiProperty fuWuQiProperty = GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID];
        GoldConfig gold_config = null;
        ConfigFuWuQi fuwuqi_config = null;

        BigInteger haveGold = new BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT);

        BigInteger need_gold = 0;

        switch (fuWuQiProperty.hasProperty[p_index])
        {
            case 0:
                fuwuqi_config = PlayerManager.Instance.GetConfigWuQi(fuWuQiProperty.PROPERTY_TYPE, fuWuQiProperty.PROPERTY_ATK_LV);
                need_gold = new BigInteger(fuwuqi_config.price_atk);
                if (haveGold >= need_gold)
                {
                    EffectManager.Instance.Play("MagicSoftmuzzleFire", text_property_count[p_index].transform.position);
                    AudioManager.Instance.Play("Prop");
                    haveGold -= need_gold;

                    fuWuQiProperty.PROPERTY_SELL_PRICE = (new BigInteger(fuWuQiProperty.PROPERTY_SELL_PRICE) + need_gold / 2).ToString();

                    SetAccountGold(haveGold.ToString());
                    fuWuQiProperty.PROPERTY_ATK_LV++;
                }

                break;
            case 1:
                fuwuqi_config = PlayerManager.Instance.GetConfigWuQi(fuWuQiProperty.PROPERTY_TYPE, fuWuQiProperty.PROPERTY_STRENGTH_LV);
                need_gold = new BigInteger(fuwuqi_config.price_shotSpeed);
                if (haveGold >= need_gold)
                {
                    EffectManager.Instance.Play("MagicSoftmuzzleFire", text_property_count[p_index].transform.position);
                    AudioManager.Instance.Play("Prop");
                    haveGold -= need_gold;
                    fuWuQiProperty.PROPERTY_SELL_PRICE = (new BigInteger(fuWuQiProperty.PROPERTY_SELL_PRICE) + need_gold / 2).ToString();
                    SetAccountGold(haveGold.ToString());
                    fuWuQiProperty.PROPERTY_STRENGTH_LV++;
                }

                break;
            case 2:
                gold_config = ConfigLoadManager.goldConfig.GetData(fuWuQiProperty.PROPERTY_COST_LV);
                need_gold = new BigInteger(gold_config.value_expend);
                if (haveGold >= need_gold)
                {
                    EffectManager.Instance.Play("MagicSoftmuzzleFire", text_property_count[p_index].transform.position);
                    AudioManager.Instance.Play("Prop");
                    haveGold -= need_gold;
                    fuWuQiProperty.PROPERTY_SELL_PRICE = (new BigInteger(fuWuQiProperty.PROPERTY_SELL_PRICE) + need_gold / 2).ToString();
                    SetAccountGold(haveGold.ToString());
                    fuWuQiProperty.PROPERTY_COST_LV++;
                }

                break;
            case 3:
                gold_config = ConfigLoadManager.goldConfig.GetData(fuWuQiProperty.PROPERTY_EARNINGS_LV);
                need_gold = new BigInteger(gold_config.gain_expend);
                if (haveGold >= need_gold)
                {
                    EffectManager.Instance.Play("MagicSoftmuzzleFire", text_property_count[p_index].transform.position);
                    AudioManager.Instance.Play("Prop");
                    haveGold -= need_gold;
                    fuWuQiProperty.PROPERTY_SELL_PRICE = (new BigInteger(fuWuQiProperty.PROPERTY_SELL_PRICE) + need_gold / 2).ToString();
                    SetAccountGold(haveGold.ToString());
                    fuWuQiProperty.PROPERTY_EARNINGS_LV++;
                }

                break;

        }

        RefreshWuQiProperty();
        GameDataManager.Instance.Save();
    }

    void Bt_property01_up_callback()
    {
        Property_up(0);
    }
    void Bt_property02_up_callback()
    {
        Property_up(1);
    }
    void Bt_property03_up_callback()
    {
        Property_up(2);
    }


    /// <summary>
    /// Adds the sell price to gold, removes the selected weapon and selects the one before it, or
    /// index 0. Selling B at index 1 from [A, B, C] selects A. Selling A at index 0 selects the
    /// former B.
    /// </summary>
    void ClickSellCallback(PointerEventData p_eventData)
    {
        AudioManager.Instance.Play("Sound_maichu");
        FuWuQiProperty fuWuQiProperty = GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID];
        SetAccountGold((new BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT) + new BigInteger(fuWuQiProperty.PROPERTY_SELL_PRICE)).ToString());
        GameDataManager.Instance.gameData.FUWUQI_POOL.RemoveAt(GameDataManager.Instance.gameData.FUWUQI_ID);
        GameDataManager.Instance.gameData.FUWUQI_ID--;
        if (GameDataManager.Instance.gameData.FUWUQI_ID < 0)
        {
            GameDataManager.Instance.gameData.FUWUQI_ID = 0;
        }

        // Saved before the views are rebuilt from the shortened pool, so the scroller and the
        // player's weapon both read the new FUWUQI_ID.
        GameDataManager.Instance.Save();
        RefreshWuQiView();
        PlayerManager.Instance.RefreshWuQi();
        icon_wuQi.SetIcon((WuQiType)GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_TYPE);

        RefreshWuQiProperty();
    }

    /// <summary>
    /// Turns the reward video's completion into an awarded box opening.
    /// </summary>
    void BoxAdfinish()
    {
        BoxAdCloseCallback(string.Empty, string.Empty, true);
    }

    /// <summary>
    /// Spends one box and creates a random weapon. A roll of 0 to 59 gives one property, 60 to 94
    /// gives two, and 95 to 99 gives three, so 60%, 35% and 5%. A single property is always attack
    /// (0); more are drawn from 0 to 3 without repeats.
    /// </summary>
    void BoxAdCloseCallback(string scene, string name, bool award)
    {
        if (award)
        {
            GameDataManager.Instance.gameData.BOX_COUNT--;
            WuQiType wuQiType = PlayerManager.Instance.RandomGetWuQi();

            List<int> propertyList = new List<int>();

            int value = UnityEngine.Random.Range(0, 100);

            int count = 1;

            if (value < 60)
            {
                count = 1;
            }
            else if (value < 95)
            {
                count = 2;
            }
            else
            {
                count = 3;
            }


            List<int> list = new List<int>() { 0, 1, 2, 3 };


            if (count > 1)
            {
                for (int i = 0; i < count; i++)
                {
                    var ind = UnityEngine.Random.Range(0, list.Count);
                    propertyList.Add(list[ind]);
                    list.RemoveAt(ind);
                }
            }
            else
            {
                propertyList.Add(0);
            }


            FuWuQiProperty fuWuQiProperty = new FuWuQiProperty((int)wuQiType, propertyList.ToArray());

            // The new weapon is appended, and its index, Count - 1, is recorded in
            // FUWUQI_NEW_POOL.
            GameDataManager.Instance.gameData.FUWUQI_POOL.Add(fuWuQiProperty);
            GameDataManager.Instance.gameData.FUWUQI_NEW_POOL.Add(GameDataManager.Instance.gameData.FUWUQI_POOL.Count - 1);

            View_getWuQi.Instance.Set(fuWuQiProperty);

            GameDataManager.Instance.Save();
            RefreshWuQiView();
        }
    }

    void BoxLevelAdfinish()
    {
        BoxLevelAdCloseCallback(string.Empty, string.Empty, true);
    }

    /// <summary>
    /// Same flow as BoxAdCloseCallback, but it spends a 3-star box and always rolls three different
    /// properties out of the four.
    /// </summary>
    void BoxLevelAdCloseCallback(string scene, string name, bool award)
    {
        if (award)
        {
            GameDataManager.Instance.gameData.BOX_COUNT_3STAR--;
            WuQiType wuQiType = PlayerManager.Instance.RandomGetWuQi();

            List<int> propertyList = new List<int>();


            int value = UnityEngine.Random.Range(0, 100);

            int count = 3;



            List<int> list = new List<int>() { 0, 1, 2, 3 };


            if (count > 1)
            {
                for (int i = 0; i < count; i++)
                {
                    var ind = UnityEngine.Random.Range(0, list.Count);
                    propertyList.Add(list[ind]);
                    list.RemoveAt(ind);
                }
            }
            else
            {
                propertyList.Add(0);
            }


            FuWuQiProperty fuWuQiProperty = new FuWuQiProperty((int)wuQiType, propertyList.ToArray());

            GameDataManager.Instance.gameData.FUWUQI_POOL.Add(fuWuQiProperty);
            GameDataManager.Instance.gameData.FUWUQI_NEW_POOL.Add(GameDataManager.Instance.gameData.FUWUQI_POOL.Count - 1);

            View_getWuQi.Instance.Set(fuWuQiProperty);

            GameDataManager.Instance.Save();
            RefreshWuQiView();
        }
    }

    /// <summary>
    /// Outside the editor a click with no boxes returns before any ad; in the editor the ad is
    /// shown regardless of the count.
    /// </summary>
    void BtBoxCallback(PointerEventData p_eventData)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");

        if (GameDataManager.Instance.gameData.BOX_COUNT <= 0 && !Application.isEditor)
            return;

        ironSourceMgr.Instance.ShowRewardVideo(ADScene.rewardVideo_box, BoxAdfinish);
    }

    /// <summary>
    /// With a 3-star box in stock it opens one through a reward video. Otherwise it previews a
    /// three-property weapon with placeholder text and hidden upgrade buttons, and shows the unlock
    /// text in place of the sell area. The next RefreshWuQiProperty undoes this preview.
    /// </summary>
    void BtBoxLevelCallback(PointerEventData p_eventData)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");

        if (GameDataManager.Instance.gameData.BOX_COUNT_3STAR > 0)
        {
            ironSourceMgr.Instance.ShowRewardVideo(ADScene.rewardVideo_box, BoxLevelAdfinish);
        }
        else
        {
            sellObj.SetActive(false);
            box_level_abount.SetActive(true);


            for (int i = 0; i < 3; i++)
            {
                text_property_lv[i].gameObject.SetActive(true);
                bt_property_up[i].gameObject.SetActive(true);
            }
            for (int i = 0; i < bg_tiao_wuqi.Length; i++)
            {
                bg_tiao_wuqi[i].SetActive(i < 3);
            }

            view_bg_wuqi.sizeDelta = new Vector2(1007, 580);
            bt_box.GetComponent<RectTransform>().anchoredPosition = new Vector2(-369, 349);

            PlayerManager.Instance.player.uiAnimation.SetAnimation(PlayerUIAnimationType.ui02);
            for (int i = 0; i < 3; i++)
            {

                text_property_lv[i].text = "？？？？？？";

                text_property_count[i].text = "？？？";

                bt_property_up[i].gameObject.SetActive(false);
            }

        }
    }


    #region 滚动
    /// <summary>
    /// Scrolls so the selected weapon sits at the middle of the viewport (offsets 0.5 and 0.5),
    /// with a 1-second easeOutSine tween.
    /// </summary>
    void JumpIndex()
    {
        scroller.JumpToDataIndex(GameDataManager.Instance.gameData.FUWUQI_ID
            , 0.5f
            , 0.5f
            , true
            , EnhancedScroller.TweenType.easeOutSine
            , 1f);
    }

    /// <summary>
    /// Passed into each cell through SetData. It makes the tapped weapon current, updates the
    /// player's weapon, icon and property panel, then saves.
    /// </summary>
    void CellViewSelected(int p_dataIndex)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        GameDataManager.Instance.gameData.FUWUQI_ID = p_dataIndex;


        PlayerManager.Instance.RefreshWuQi();
        icon_wuQi.SetIcon((WuQiType)GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_TYPE);
        RefreshWuQiProperty();
        GameDataManager.Instance.Save();
    }

    /// <summary>
    /// One cell per weapon, so each data index is a valid FUWUQI_POOL index.
    /// </summary>
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return GameDataManager.Instance.gameData.FUWUQI_POOL.Count;
    }

    /// <summary>
    /// Every cell has the same fixed height of 170.
    /// </summary>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return 170;

    }

    /// <summary>
    /// Takes a recycled cell from the prefab pool and binds it to the weapon at dataIndex. The name
    /// only labels it in the scene hierarchy.
    /// </summary>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        WuQiCellView cellView = scroller.GetCellView(cellViewPrefab) as WuQiCellView;
        cellView.name = "Cell " + dataIndex.ToString();
        cellView.SetData(dataIndex, group, GameDataManager.Instance.gameData.FUWUQI_POOL[dataIndex], CellViewSelected);
        return cellView;
    }


    #endregion

    #endregion

}
