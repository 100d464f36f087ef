/*
 * Loads the game's local config tables from Resources. LoadLocalConfig swaps each of the six
 * static table managers for a new instance and calls its LoadData. Load<T> reads the text asset
 * named after the row type and maps its JSON array into a list. The static fields are null until
 * LoadLocalConfig has run.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace LFramework
{
    /// <summary>
    /// 本地配置表加载：每张表是 Resources/Config/&lt;行类名&gt;.json 中的一个 JSON 数组
    /// </summary>
    public static class ConfigLoadManager
    {
        /// <summary>
        /// Relative to a Resources folder and without a file extension, as Resources.Load expects;
        /// for a row type named LevelConfig the path becomes Config/LevelConfig.
        /// </summary>
        private const string CONFIG_PATH = "Config/";

        public static LevelConfigManager levelConfig;
        public static GoldConfigManager goldConfig;
        public static PlayerConfigManager playerConfig;
        public static armsConfigManager armsConfigM;
        public static limitConfigManager limitConfigM;
        public static StringConfigManager stringConfig;

        /// <summary>
        /// 每次都新建管理器再加载（LoadData 用 Dictionary.Add，重复加载同一实例会抛异常），场景重新加载时可再次调用
        /// </summary>
        public static void LoadLocalConfig()
        {
            levelConfig = new LevelConfigManager();
            levelConfig.LoadData();
            goldConfig = new GoldConfigManager();
            goldConfig.LoadData();
            playerConfig = new PlayerConfigManager();
            playerConfig.LoadData();
            armsConfigM = new armsConfigManager();
            armsConfigM.LoadData();
            limitConfigM = new limitConfigManager();
            limitConfigM.LoadData();
            stringConfig = new StringConfigManager();
            stringConfig.LoadData();
        }

        /// <summary>
        /// 读取 T 对应的配置表，每一行转成一个 T
        /// </summary>
        public static List<T> Load<T>()
        {
            // If no text asset exists at that path, the as-cast leaves t_asset null and reading
            // .text on the next line throws.
            TextAsset t_asset = Resources.Load(CONFIG_PATH + typeof(T).Name) as TextAsset;
            return JsonMapper.ToObject<List<T>>(t_asset.text);
        }
    }
}
