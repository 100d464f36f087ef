/*
 * Owns the single GameData instance. Awake sets Instance and loads the save from one PlayerPrefs
 * key; if there is nothing to load, it creates a new player and saves it at once. Save serializes
 * the whole object, flushes PlayerPrefs and then fires all seven change events, whatever actually
 * changed. The static constructor registers the DateTime converters before any JsonMapper call in
 * this class.
 */
using System;
using System.Globalization;
using UnityEngine;
using LitJson;

/// <summary>
/// 存档管理器：Awake 时从 PlayerPrefs 读出存档（没有则创建新玩家），Save 时写回并通知界面刷新
/// </summary>
public class GameDataManager : MonoBehaviour
{
    private static GameDataManager _instance;
    public static GameDataManager Instance { get { return _instance; } }

    /// <summary>
    /// 整份存档以一个 JSON 字符串存在这个键下
    /// </summary>
    private const string KEY_GAME_DATA = "gameData";

    public GameData gameData;

    public FreeEventListener event_gold_count = new FreeEventListener();
    public FreeEventListener event_diamond_count = new FreeEventListener();
    public FreeEventListener event_tickets_count = new FreeEventListener();
    public FreeEventListener event_box_count = new FreeEventListener();
    public FreeEventListener event_money_state = new FreeEventListener();
    public FreeEventListener event_money_count = new FreeEventListener();
    public FreeEventListener event_heXin_id = new FreeEventListener();

    /// <summary>
    /// LitJson 默认写出的时间丢掉秒以下的部分且依赖格式，这里统一用往返格式 "o"
    /// </summary>
    static GameDataManager()
    {
        // The "o" format keeps full tick precision and the DateTimeKind, and the importer below
        // parses with RoundtripKind to restore both.
        JsonMapper.RegisterExporter<DateTime>((p_value, p_writer) => p_writer.Write(p_value.ToString("o", CultureInfo.InvariantCulture)));
        JsonMapper.RegisterImporter<string, DateTime>(p_value => DateTime.Parse(p_value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind));
    }

    private void Awake()
    {
        // 其他管理器在同一个 Awake 链里就要读存档，所以这里立即加载
        _instance = this;
        Load();
    }

    private void Load()
    {
        if (PlayerPrefs.HasKey(KEY_GAME_DATA))
        {
            gameData = JsonMapper.ToObject<GameData>(PlayerPrefs.GetString(KEY_GAME_DATA));
        }
        // Covers both a missing key and a deserialized null; either way a new save is created.
        if (gameData == null)
        {
            gameData = GameData.NewPlayer();
            // 立即保存，首次启动时间（活动结束时间等）不会因重启而变
            Save();
        }
    }

    /// <summary>
    /// 写入存档并刷新所有监听的界面
    /// </summary>
    public void Save()
    {
        PlayerPrefs.SetString(KEY_GAME_DATA, JsonMapper.ToJson(gameData));
        // Writes to storage now rather than waiting for the application to quit.
        PlayerPrefs.Save();

        // Fired after the write, so listeners read the updated gameData.
        event_gold_count.SendEvent();
        event_diamond_count.SendEvent();
        event_tickets_count.SendEvent();
        event_box_count.SendEvent();
        event_money_state.SendEvent();
        event_money_count.SendEvent();
        event_heXin_id.SendEvent();
    }
}
