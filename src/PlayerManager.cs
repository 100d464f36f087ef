/*
 * Creates, pools and tracks the two player ships and attaches one auxiliary weapon under the main
 * ship's WuQi child. Ships are pooled by GameObject name, which Create sets to the prefab name so
 * that Recycle files a ship under the same key Create looks up. Weapon creation, refresh and the
 * random pick read the saved game data and the loaded limit and arms configs, and GetConfigWuQi
 * maps a weapon type and level to a ConfigFuWuQi of config strings.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerManager : MonoBehaviour
{
    public static PlayerManager _instance;
    public static PlayerManager Instance
    {
        get { return _instance; }
    }
    void Awake()
    {
        // Set in Awake, so it is ready before other objects' Start and Update calls use it.
        _instance = this;
    }
    public Player player;
    public Player player_2;
    public Weapon wuQi;
    private GameObject _tempPlayerObject;
    private Player _tempPlayer;
    private GameObject _tempWuQiObject;
    private Weapon _tempWuQi;
    private int _orderInLayer = 1000;
    private string _playerPath = "Player/";
    /// <summary>
    /// Inactive ships waiting for reuse, keyed by prefab name.
    /// </summary>
    private Dictionary<string, List<Player>> _playerPool = new Dictionary<string, List<Player>>();

    private string _wuQiPath = "WuQi/";


    /// <summary>
    /// 设置是否开火（顺便刷新一下属性，祝福啥的）
    /// </summary>
    /// <param name="p_active"></param>
    public void SetShot(bool p_active)
    {
        if (player != null)
        {
            player.SetShot(p_active);
        }
        if (wuQi != null)
        {
            wuQi.WuQiActive(p_active);
        }
    }

    /// <summary>
    /// 设置附属武器开火
    /// </summary>
    /// <param name="p_active"></param>
    public void SetShot_wuQi(bool p_active)
    {
        if (wuQi != null)
        {
            wuQi.WuQiActive(p_active);
        }
    }

    public void Create(PlayerType p_type, Vector3 p_pos)
    {
        string pattern = string.Empty;
        switch (p_type)
        {
            case PlayerType.Player1:
                pattern = "PlayerWithShot";
                break;
            case PlayerType.Player2:
                pattern = "PlayerWithShot_player2";
                break;
        }

        // A new ship is loaded from Resources under Player/ and named after its prefab, and only a
        // new one gets RefreshShotSpeed here; a pooled one is taken from the front of its list,
        // moved and reactivated, which reruns its OnEnable.
        if (!_playerPool.ContainsKey(pattern) || _playerPool[pattern].Count <= 0)
        {
            _tempPlayerObject = Instantiate(Resources.Load(_playerPath + pattern)) as GameObject;
            _tempPlayerObject.name = pattern;
            _tempPlayerObject.transform.position = p_pos;
            _tempPlayer = _tempPlayerObject.GetComponent<Player>();
            _tempPlayer.RefreshShotSpeed();
            _tempPlayerObject = null;
        }
        else
        {
            _tempPlayer = _playerPool[pattern][0];
            _playerPool[pattern].RemoveAt(0);
            _tempPlayer.transform.position = p_pos;
            _tempPlayer.gameObject.SetActive(true);
        }

        // The ship becomes player or player_2 by type, replacing whatever that field held.
        if (p_type == PlayerType.Player1)
        {
            player = _tempPlayer;
            _tempPlayer = null;
        }
        if (p_type == PlayerType.Player2)
        {
            player_2 = _tempPlayer;
            _tempPlayer = null;
        }
    }

    /// <summary>
    /// Deactivates the ship and adds it to the list for its name, creating the list on first use.
    /// </summary>
    public void Recycle(Player p_player)
    {
        p_player.gameObject.SetActive(false);
        if (!_playerPool.ContainsKey(p_player.name))
        {
            _playerPool.Add(p_player.name, new List<Player>());
        }
        _playerPool[p_player.name].Add(p_player);
    }

    public void RefreshHeXin()
    {
        // Requires player to be set.
        player.mHeXin.SetHeXin(GameDataManager.Instance.gameData.HEXIN_ID);
    }

    public void RefreshWuQi()
    {
        if (wuQi != null)
        {
            Destroy(wuQi.gameObject);
        }
        // The saved FUWUQI_ID indexes FUWUQI_POOL, and that entry's PROPERTY_TYPE is cast to
        // WuQiType.
        Instance.CreateWuQi((WuQiType)GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_TYPE);
    }

    /// <summary>
    /// 创建附属武器
    /// </summary>
    public void CreateWuQi(WuQiType p_type)
    {
        // Without a main ship there is no WuQi child to attach to, so it logs and stops.
        if (player == null)
        {
            Debug.LogError("没有飞机");
            return;
        }
        if (wuQi != null)
        {
            Destroy(wuQi.gameObject);
        }

        string pattern = string.Empty;
        switch (p_type)
        {
            case WuQiType.WuQI01: pattern = "WuQi001"; break;
            case WuQiType.WuQI02: pattern = "WuQi002"; break;
            case WuQiType.WuQI03: pattern = "WuQi003"; break;
            case WuQiType.WuQI04: pattern = "WuQi004"; break;
            case WuQiType.WuQI05: pattern = "WuQi005"; break;
            case WuQiType.WuQI06: pattern = "WuQi006"; break;
            case WuQiType.WuQI07: pattern = "WuQi007"; break;
            case WuQiType.WuQI08: pattern = "WuQi008"; break;
            case WuQiType.WuQI09: pattern = "WuQi009"; break;
            case WuQiType.WuQI10: pattern = "WuQi010"; break;
        }
        // The weapon prefab is loaded from Resources under WuQi/, parented to the ship's WuQi
        // child at its local origin and kept in wuQi.
        _tempWuQiObject = Instantiate(Resources.Load(_wuQiPath + pattern)) as GameObject;
        _tempWuQiObject.transform.parent = player.transform.Find("WuQi");
        _tempWuQiObject.transform.localPosition = Vector3.zero;
        _tempWuQi = _tempWuQiObject.GetComponent<Weapon>();
        wuQi = _tempWuQi;
        _tempWuQiObject = null;
    }

    /// <summary>
    /// Weighted pick over config entries 0 to 9 by drop_probability: the integer Random.Range
    /// excludes max, and the first index whose running sum exceeds the roll wins. For example,
    /// weights 5, 0, 3 and zeros elsewhere give max 8; rolls 0 to 4 pick index 0 and 5 to 7 pick
    /// index 2. Zero weights are skipped, so they are never picked; if every weight is 0 the roll
    /// is 0, nothing matches and WuQI01 is returned.
    /// </summary>
    public WuQiType RandomGetWuQi()
    {
        WuQiType wuqi = WuQiType.WuQI01;

        int max = 0;

        for (int i = 0; i < 10; i++)
        {
            max += LFramework.ConfigLoadManager.limitConfigM.dict[i].drop_probability;
        }
        int randon = Random.Range(0, max);
        int sum = 0;
        for (int i = 0; i < 10; i++)
        {
            if (LFramework.ConfigLoadManager.limitConfigM.dict[i].drop_probability != 0)
            {
                sum += LFramework.ConfigLoadManager.limitConfigM.dict[i].drop_probability;
                if (randon < sum)
                {
                    wuqi = (WuQiType)i;
                    break;
                }
            }
        }
        return wuqi;
    }

    public ConfigFuWuQi GetConfigWuQi(int p_type, int p_lv)
    {
        return GetConfigWuQi((WuQiType)p_type, p_lv);
    }

    /// <summary>
    /// Reads the arms config for the level and takes the fields whose suffix matches the type's
    /// position, 0 for WuQI01 up to 9 for WuQI10; strength goes to shotSpeed, firepower to atk, and
    /// their _expend fields to the prices. WuQI08 gets "0" for atk and its price, and a type
    /// outside the ten gives null.
    /// </summary>
    public ConfigFuWuQi GetConfigWuQi(WuQiType p_type, int p_lv)
    {
        ConfigFuWuQi ret = null;
        armsConfig _config = LFramework.ConfigLoadManager.armsConfigM.GetData(p_lv);
        switch (p_type)
        {
            case WuQiType.WuQI01: ret = new ConfigFuWuQi(_config.strength0, _config.firepower0, _config.strength_expend0, _config.firepower_expend0); break;
            case WuQiType.WuQI02: ret = new ConfigFuWuQi(_config.strength1, _config.firepower1, _config.strength_expend1, _config.firepower_expend1); break;
            case WuQiType.WuQI03: ret = new ConfigFuWuQi(_config.strength2, _config.firepower2, _config.strength_expend2, _config.firepower_expend2); break;
            case WuQiType.WuQI04: ret = new ConfigFuWuQi(_config.strength3, _config.firepower3, _config.strength_expend3, _config.firepower_expend3); break;
            case WuQiType.WuQI05: ret = new ConfigFuWuQi(_config.strength4, _config.firepower4, _config.strength_expend4, _config.firepower_expend4); break;
            case WuQiType.WuQI06: ret = new ConfigFuWuQi(_config.strength5, _config.firepower5, _config.strength_expend5, _config.firepower_expend5); break;
            case WuQiType.WuQI07: ret = new ConfigFuWuQi(_config.strength6, _config.firepower6, _config.strength_expend6, _config.firepower_expend6); break;
            case WuQiType.WuQI08: ret = new ConfigFuWuQi(_config.strength7, "0", _config.strength_expend7, "0"); break;
            case WuQiType.WuQI09: ret = new ConfigFuWuQi(_config.strength8, _config.firepower8, _config.strength_expend8, _config.firepower_expend8); break;
            case WuQiType.WuQI10: ret = new ConfigFuWuQi(_config.strength9, _config.firepower9, _config.strength_expend9, _config.firepower_expend9); break;
        }
        return ret;
    }
}

/// <summary>
/// Holds one weapon level's shot speed, attack and their prices as strings; the constructor takes
/// both values before both prices, unlike the field order.
/// </summary>
public class ConfigFuWuQi
{
    public string price_shotSpeed;
    public string price_atk;
    public string shotSpeed;
    public string atk;

    public ConfigFuWuQi(string p_shotSpeed, string p_atk, string p_price_shotSpeed, string p_price_atk)
    {
        shotSpeed = p_shotSpeed;
        atk = p_atk;
        price_shotSpeed = p_price_shotSpeed;
        price_atk = p_price_atk;
    }
}
