/*
 * Shows a money panel with the saved MONEY_COUNT and a countdown to ACTIVITE_ENDTIME_MONEY,
 * reached through a static Instance set in Awake. Awake also hides the panel and disables bt_get,
 * so nothing appears until Show is called. When the countdown runs out the timer stops, the time
 * text hides and God.Instance.CutActivite is called; closing may show an interstitial.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class View_money : MonoBehaviour
{
    static View_money _instance;
    public static View_money Instance
    {
        get { return _instance; }
    }

    public GameObject obj_first;
    public GameObject obj_normal;
    public GameObject bt_close;
    public GameObject bt_close_;

    public Button bt_get;

    public Text text_first;
    public Text text_money;
    public Text text_time;

    void Awake()
    {
        _instance = this;
        gameObject.SetActive(false);

        bt_get.interactable = false;

        UGUIEventListener.Get(bt_close).onPointerClick += ClickCloseCallback;
        UGUIEventListener.Get(bt_close_).onPointerClick += ClickCloseCallback;
    }

    public void Show(bool p_first = false)
    {
        gameObject.SetActive(true);
        // The "0.00" format keeps two decimals, so 12.5 shows as $12.50.
        text_money.text = string.Format("${0}", GameDataManager.Instance.gameData.MONEY_COUNT.ToString("0.00"));
        obj_first.SetActive(p_first);
        obj_normal.SetActive(!p_first);

        // Calls at once, then every second, until the end time passes; an earlier Show's timer is
        // replaced.
        CancelInvoke("ActiveMoneyTime");
        InvokeRepeating("ActiveMoneyTime", 0, 1f);
    }

    void ActiveMoneyTime()
    {
        TimeSpan dura = GameDataManager.Instance.gameData.ACTIVITE_ENDTIME_MONEY - DateTime.Now;
        // Hours come from TotalHours so whole days fold into them, and no part is zero-padded: 1
        // day, 2 hours, 5 minutes and 3 seconds show as 26:5:3.
        text_time.text = string.Format(God.Instance.GetString(95) + "<color=#ffd33a>{0}:{1}:{2}</color>", (int)dura.TotalHours, dura.Minutes, dura.Seconds);

        if (GameDataManager.Instance.gameData.ACTIVITE_ENDTIME_MONEY <= DateTime.Now)
        {
            CancelInvoke("ActiveMoneyTime");
            text_time.gameObject.SetActive(false);
            God.Instance.CutActivite();
        }
    }

    void ClickCloseCallback(PointerEventData p_data)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        gameObject.SetActive(false);

        // The integer Range excludes 100, so the values 0 to 49 out of 100 give an even chance of
        // an interstitial.
        if (UnityEngine.Random.Range(0, 100) < 50)
        {
            ironSourceMgr.Instance.ShowInterstitial(ADScene.table_overView);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
