/*
 * A plain save record that GameDataManager writes and reads whole through LitJson. LitJson maps
 * public fields by name, so renaming a field drops its saved value. Fields that are absent from an
 * older save keep the initial values given here. Time-dependent defaults and the starting items
 * are set only in NewPlayer, which is used for a brand-new save.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 玩家存档数据，由 GameDataManager 以 JSON 存入 PlayerPrefs。
/// 字段初始值只放与时间无关的默认值（读档时 LitJson 也会走这里），新玩家用 NewPlayer() 创建。
/// </summary>
public class GameData
{
    public int UNLOCK_LEVEL_COUNT = 1;                  //已解锁关卡（当前关卡）
    public string GOLD_COUNT = "0";                     //金币，大数字符串
    public string DIAMOND_COUNT = "0";                  //钻石
    public string TICKETS_COUNT = "0";                  //点券
    public float MONEY_COUNT = 0;                       //现金
    public float MONEY_COUNT_LIMIT = 10;                //现金上限
    public int BOX_COUNT = 0;                           //宝箱数量
    public int BOX_COUNT_3STAR = 0;                     //三星宝箱数量
    public int PLAYER_ATK_LV = 1;                       //玩家火力等级（playerConfig id）
    public int PLAYER_SHOTSPEED_LV = 1;                 //玩家射速等级（playerConfig id）

    public List<FuWuQiProperty> FUWUQI_POOL = new List<FuWuQiProperty>();   //拥有的副武器
    public int FUWUQI_ID = 0;                           //当前使用的副武器下标
    public List<int> FUWUQI_NEW_POOL = new List<int>(); //带"新"标记的副武器下标

    public int HEXIN_ID = 0;                            //当前核心
    public List<int> HEXIN_POOL = new List<int>();      //拥有的核心
    public int[] HEXIN_CHIP_COUNT = new int[HeXinMgr.hexin_count];  //核心碎片数量
    public int[] teach = new int[4];                    //新手引导（下标1..3对应关卡）

    /// <summary>
    /// Several DateTime fields start at DateTime.MinValue and stay there until NewPlayer or other
    /// code sets them.
    /// </summary>
    public DateTime ACTIVITE_ENDTIME_MONEY = DateTime.MinValue;     //现金活动结束时间
    public bool ACTIVITE_MONEY_STATE = true;            //现金活动是否开启
    public int activiteType = 0;                        //活动类型：0 红包，1 电玩（亚马逊）
    public string num_yamaxun = string.Empty;           //亚马逊兑换码

    public int DAY_LOGIN = 0;                           //连续登录天数，0 表示尚未开始
    public bool DAY_GETED = false;                      //今日登录奖励是否已领取
    public DateTime TIME_DAY_LOGIN = DateTime.MinValue; //上次领取登录奖励的时间（未领取时为刷新第7天奖励的时间）
    public FuWuQiProperty REWARD_DAY7_WUQI = null;      //第七天奖励的武器

    public DateTime LOTTERY_TIME_FREE = DateTime.MinValue;      //上次免费抽奖时间
    public DateTime LOTTERY_TIME_FREE_ADS = DateTime.MinValue;  //上次看广告抽奖时间
    public int LOTTERY_TIMES_FREE_ADS = 0;              //当天看广告抽奖次数

    public DateTime TIME_GET_GOLD_LAST = DateTime.MinValue;     //上次领取挂机收益时间

    public DateTime SHARE_TIME = DateTime.MinValue;     //上次分享时间
    public int SHARE_TIMES_MONEY = 0;                   //分享得现金次数

    public int REMOVE_ADS = 0;                          //1 = 已去广告
    public int SWITCH_SHOT_SHAKE = 0;                   //0 = 震动开启
    public bool rated = false;                          //是否已评分

    /// <summary>
    /// 新玩家的存档：一把初始武器、核心0，现金活动从首次启动起三天
    /// </summary>
    public static GameData NewPlayer()
    {
        // Read once, so the activity end time, the idle-income start time and the code all derive
        // from the same instant.
        DateTime t_now = DateTime.Now;
        GameData t_data = new GameData();
        // Gives the single starting weapon, which FUWUQI_ID 0 points to.
        t_data.FUWUQI_POOL.Add(new FuWuQiProperty((int)WuQiType.WuQI01, new int[] { 0 }));
        t_data.HEXIN_POOL.Add(0);
        t_data.ACTIVITE_ENDTIME_MONEY = t_now.AddDays(3);
        // Idle earnings are counted from the save's creation.
        t_data.TIME_GET_GOLD_LAST = t_now;
        // 兑换码取自首次启动时间，形如 1234-5678-9012
        string t_code = (t_now.Ticks % 1000000000000L).ToString("000000000000");
        t_data.num_yamaxun = string.Format("{0}-{1}-{2}", t_code.Substring(0, 4), t_code.Substring(4, 4), t_code.Substring(8, 4));
        return t_data;
    }
}
