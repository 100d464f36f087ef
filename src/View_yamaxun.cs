/*
 * Singleton popup that shows a stored code, a money amount and a live countdown to an end time.
 * Awake registers the instance, hides the panel and disables the get button. Show fills the texts
 * and starts a once-per-second countdown. Closing the popup plays a click sound and may show an
 * interstitial ad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class View_yamaxun : MonoBehaviour
{
    static View_yamaxun _instance;

    public static View_yamaxun Instance { get { return _instance; } }

    public GameObject bt_close;
    public GameObject bt_close_;
    public Button bt_get;
    public Text text_money;
    public Text text_time;
    public Text text_cdKey;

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

        text_cdKey.text = GameDataManager.Instance.gameData.num_yamaxun;
        // For example, a stored amount of 3.5 displays as "$3.50".
        text_money.text = string.Format("${0}", GameDataManager.Instance.gameData.MONEY_COUNT.ToString("0.00"));

        // Starts a once-per-second refresh beginning immediately, in place of one an earlier Show
        // started.
        CancelInvoke("ActiveMoneyTime");
        InvokeRepeating("ActiveMoneyTime", 0, 1);
    }

    void ActiveMoneyTime()
    {
        System.TimeSpan time = GameDataManager.Instance.gameData.ACTIVITE_ENDTIME_MONEY - System.DateTime.Now;
        // The hours field is the total hours without padding, so 26 h 5 min 3 s shows as 26:5:3.
        text_time.text = string.Format(God.Instance.GetString(95) + "<color=#ffd33a>{0}:{1}:{2}</color>", (int)time.TotalHours, time.Minutes, time.Seconds);

        // Once the end time is reached, the refresh stops and the countdown text is hidden, so
        // later ticks don't update it.
        if (GameDataManager.Instance.gameData.ACTIVITE_ENDTIME_MONEY <= System.DateTime.Now)
        {
            CancelInvoke("ActiveMoneyTime");
            text_time.gameObject.SetActive(false);
        }
    }

    void ClickCloseCallback(PointerEventData p_data)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        gameObject.SetActive(false);

        // Range(0, 100) returns an integer from 0 to 99, so 50 of the 100 values trigger the ad.
        if (Random.Range(0, 100) < 50)
        {
            ironSourceMgr.Instance.ShowInterstitial(ADScene.table_overView);
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
