/*
 * Drives the in-level HUD: the kill-progress bar and percentage, gold, box and money counters, the
 * previous/current/next level labels with a box marker, timed wave and boss prompts, and the
 * settings button. Start registers the static instance and subscribes to four LevelManager events
 * whose callbacks rewrite the counters. OnEnable resets every label from saved game data each time
 * the HUD is shown. ShowPrompt and HidePrompt share one Invoke timer, and the settings click
 * pauses the game by zeroing Time.timeScale.
 */
using System;
using LFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 关卡游戏界面
/// </summary>
public class View_game : MonoBehaviour
{
    /// <summary>
    /// 实例
    /// </summary>
    private static View_game _instance;
    /// <summary>
    /// Returns the component that last ran Start; it stays null until then.
    /// </summary>
    public static View_game Instance
    {
        get
        {
            return _instance;
        }
    }
    /// <summary>
    /// 进度条
    /// </summary>
    public Image prograssBar;
    /// <summary>
    /// 击杀/总数
    /// </summary>
    public Text text_enemy_count;
    /// <summary> 
    /// 宝箱数量
    /// </summary>
    public Text text_box_count;
    /// <summary>
    /// 金币数量
    /// </summary>
    public Text text_gold_count;
    /// <summary>
    /// 获得钱数量
    /// </summary>
    public Text text_money_count;
    /// <summary>
    /// 当前关卡
    /// </summary>
    public Text text_level_current;
    /// <summary>
    /// 上个关卡
    /// </summary>
    public Text text_level_last;
    /// <summary>
    /// 下个关卡
    /// </summary>
    public Text text_level_next;
    /// <summary>
    /// 宝箱标签
    /// </summary>
    public Image boxTag;
    /// <summary>
    /// 警告界面
    /// </summary>
    public Transform bossWarning;
    /// <summary>
    /// boss提示
    /// </summary>
    public Text text_prompt_boss;
    /// <summary>
    /// wave提示
    /// </summary>
    public Text text_prompt_wave;
    /// <summary>
    /// Settings button; Start routes its clicks to Click_Set_Callback.
    /// </summary>
    public GameObject bt_set;

    void Start()
    {
        _instance = this;
        LevelManager.Instance.event_get_gold_count.AddListener(Event_gold_callback, true);
        LevelManager.Instance.event_level_progress.AddListener(event_enemy_callback, true);
        LevelManager.Instance.event_get_box_count.AddListener(Event_box_callback, true);
        LevelManager.Instance.event_money_count.AddListener(Event_money_callback, true);

        UGUIEventListener.Get(bt_set).onPointerClick += Click_Set_Callback;

        // Temporarily reparents the warning to the prompt's grandparent so that zero offsets
        // stretch its edges onto that rect's anchors; the parent setter keeps world placement, so
        // moving it back afterwards leaves it covering the same area.
        bossWarning.parent = text_prompt_boss.transform.parent.parent;
        bossWarning.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        bossWarning.GetComponent<RectTransform>().offsetMax = Vector2.zero;

        bossWarning.parent = text_prompt_boss.transform.parent;
    }

    void OnEnable()
    {       
        // Shows the money label only while a money activity end time is set and not yet reached,
        // though the callback on the next line then sets visibility again from whether any money
        // was collected.
        text_money_count.gameObject.SetActive(GameDataManager.Instance.gameData.ACTIVITE_ENDTIME_MONEY != DateTime.MinValue && DateTime.Now < GameDataManager.Instance.gameData.ACTIVITE_ENDTIME_MONEY);
        Event_money_callback();

        text_prompt_boss.transform.parent.gameObject.SetActive(false);
        text_prompt_wave.transform.parent.gameObject.SetActive(false);

        text_gold_count.text = "0";
        text_box_count.text = "0";
        // The progress text starts at 100 percent remaining, matching a fresh level before any
        // progress event.
        text_enemy_count.text = God.Instance.GetString(21)+"100%";
        text_level_current.text = GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT.ToString();
        text_level_last.text = (GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT - 1).ToString();
        text_level_next.text = (GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT + 1).ToString();

        // The previous-level label is hidden on level 1, and the next-level label once the level
        // reaches the number of configured levels.
        text_level_last.transform.parent.gameObject.SetActive(GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT != 1);
        text_level_next.transform.parent.gameObject.SetActive((GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT < ConfigLoadManager.levelConfig.dict.Count));

        // Every 50th level carries a box tag: on level 100 the tag sits on the current label, on
        // level 99 (99 % 50 == 49) on the next label; other levels hide it.
        if(GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT > 0 && GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT % 50 == 0)
        {
            boxTag.transform.position = text_level_current.transform.position;
            boxTag.gameObject.SetActive(true);
        }
        else if (GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT > 0 && GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT % 50 == 49)
        {
            boxTag.transform.position = text_level_next.transform.position;
            boxTag.gameObject.SetActive(true);
        }
        else
        {
            boxTag.gameObject.SetActive(false);
        }
        
    }


  
    /// <summary>
    /// 显示提示
    /// </summary>
    /// <param name="p_isboss"></param>
    public void ShowPrompt(bool p_isboss)
    {
        // The hide is scheduled before either prompt is shown, so both prompts clear three seconds
        // after the latest call.
        CancelInvoke("HidePrompt");
        Invoke("HidePrompt", 3f);
        if (p_isboss)
        {
            text_prompt_boss.transform.parent.gameObject.SetActive(true);
            text_prompt_boss.text = God.Instance.GetString(p_isboss?45:44);
        }
        else
        {
            text_prompt_wave.transform.parent.gameObject.SetActive(true);
            text_prompt_wave.text = God.Instance.GetString(p_isboss ? 45 : 44);
        }
    }
    /// <summary>
    /// 隐藏提示
    /// </summary>
    private void HidePrompt()
    {
        text_prompt_boss.transform.parent.gameObject.SetActive(false);
        text_prompt_wave.transform.parent.gameObject.SetActive(false);
    }


    private void Click_Set_Callback(PointerEventData p_eventData)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        // The click sound plays even when no level is running; only while a level runs is the
        // settings view opened and time frozen.
        if (!LevelManager.Instance.leveling)
            return;

        UIMananger.Instance.view_set.SetActive(true);
        Time.timeScale = 0;
    }

    /// <summary>
    /// 金币数量变化
    /// </summary>
    private void Event_gold_callback()
    {      
        text_gold_count.text = God.Instance.BigIntToString(LevelManager.Instance.get_gold_count);
    }

    /// <summary>
    /// 宝箱数量变化
    /// </summary>
    private void Event_box_callback()
    {
        text_box_count.text = LevelManager.Instance.get_box_count.ToString();
    }

    /// <summary>
    /// 钱数量变化
    /// </summary>
    private void Event_money_callback()
    {
        // Example: 1.5 money shows as "$1.50"; zero or less clears and hides the label.
        if (LevelManager.Instance.get_money_count > 0)
        {
            text_money_count.text = string.Format("${0}",LevelManager.Instance.get_money_count.ToString("0.00"));
            text_money_count.gameObject.SetActive(true);
        }
        else
        {
            text_money_count.text = string.Empty;
            text_money_count.gameObject.SetActive(false);
        }
    }


    private void event_enemy_callback()
    {
        // levelProgress is read as the percentage of the level done: at 30 the bar fills 0.7 and
        // the text shows 70%.
        prograssBar.fillAmount = 1 - LevelManager.Instance.levelProgress / 100f;

        text_enemy_count.text = string.Format(God.Instance.GetString(21)+" {0}%", 100 - LevelManager.Instance.levelProgress);

    }

}
