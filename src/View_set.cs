/*
 * Settings panel that mirrors and edits the shake and sound switches, shows the ad-related buttons
 * only outside a level, and closes either back to the game or out of the level. A stored switch
 * value of 0 means on. Instance is set in Start, so it is null before the panel's first Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class View_set : MonoBehaviour
{
    static View_set _instance;
    public static View_set Instance { get { return _instance; } }
    public GameObject touch;
    public Toggle shake;
    public Toggle sound;

    public GameObject home;

    public GameObject removeAd;
    public GameObject resetBuy;
    void Start()
    {
        _instance = this;
        // The toggles are set before their listeners are added, so this initial sync neither plays
        // the click sound nor saves.
        this.sound.isOn = AudioManager.Instance.MusicSwitch == 0;
        this.shake.isOn = GameDataManager.Instance.gameData.SWITCH_SHOT_SHAKE == 0;
        this.shake.onValueChanged.AddListener(ShakeCallback);
        this.sound.onValueChanged.AddListener(SoundCallback);
        UGUIEventListener.Get(this.gameObject).onPointerClick += ClickCallback;
        UGUIEventListener.Get(this.home).onPointerClick += this.ClickHomeCallback;
    }
    void OnEnable()
    {
    }
    public void RefreshAdsShow()
    {
        // During a level both buttons stay hidden; otherwise removeAd shows only while REMOVE_ADS
        // is 0.
        if (LevelManager.Instance.leveling)
        {
            this.removeAd.SetActive(false);
            this.resetBuy.SetActive(false);
        }
        else
        {
            this.removeAd.SetActive(GameDataManager.Instance.gameData.REMOVE_ADS == 0);
            this.resetBuy.SetActive(GameDataManager.Instance.gameData.REMOVE_ADS == 0);
            resetBuy.SetActive(false);
        }
    }

    void ShakeCallback(bool p_on)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");

        GameDataManager.Instance.gameData.SWITCH_SHOT_SHAKE = p_on ? 0 : 1;
        GameDataManager.Instance.Save();
    }
    void SoundCallback(bool p_on)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");

        // One toggle drives both switches; unlike the shake toggle, nothing is saved here.
        AudioManager.Instance.MusicSwitch = p_on ? 0 : 1;
        AudioManager.Instance.AudioSwitch = p_on ? 0 : 1;
    }
    void ClickCallback(PointerEventData p_eventData)
    {
        this.gameObject.SetActive(false);
        Time.timeScale = 1;
    }
    void ClickHomeCallback(PointerEventData _data)
    {
        Time.timeScale = 1;
        this.gameObject.SetActive(false);
        LevelManager.Instance.ExitLevel(false, true);
    }
}
