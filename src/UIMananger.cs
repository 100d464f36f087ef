/*
 * Exposes the scene's UI panels through a static instance set in Start, turns on several panels at
 * startup and quits through ironSourceMgr on Escape.
 */
using UnityEngine;

public class UIMananger : MonoBehaviour {
    static UIMananger _instance;
    public GameObject view_main, view_game, view_over, view_geWuQi, view_set, view_revive, view_timeLevel, view_gameBlack, view_teach, view_teach_bt, view_prompt, view_loginReward, view_lottery, view_money, view_yaMaXun,view_rate,view_share,view_box_hexin;


    /// <summary>
    /// Null until this object's Start has run.
    /// </summary>
    public static UIMananger Instance {
        get {
            return UIMananger._instance;
        }
    }

    void Start() {
        _instance = this;
        view_geWuQi.gameObject.SetActive(true);
        view_teach.SetActive(true);
        view_teach_bt.SetActive(true);
        view_prompt.SetActive(true);
        view_money.SetActive(true);
        view_yaMaXun.SetActive(true);
        // The login reward shows unless it was claimed and the last login falls on today's local
        // date.
        if (!GameDataManager.Instance.gameData.DAY_GETED || GameDataManager.Instance.gameData.TIME_DAY_LOGIN.Date != System.DateTime.Now.Date) {
            Instance.view_loginReward.SetActive(true);
        }
    }
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            ironSourceMgr.Instance.Quit();
        }
    }
}
