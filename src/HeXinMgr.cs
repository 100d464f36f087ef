/*
 * Holds static rules for seven head-halo types: their tip text, the next uncollected chip, chip
 * image names, and the bonuses of the equipped type read from gameData.HEXIN_ID. Ids 1 to 5 each
 * turn on one bonus, and id 6 turns on all five. Any other id gives the neutral value.
 */
using lunchcodes;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 破晓战队系统使用，角色头部光环
/// </summary>
public class HeXinMgr : MonoBehaviour
{
    public const int hexin_count = 7;

    /// <summary>
    /// Has one entry for each halo id from 0 to 6, so its length matches hexin_count.
    /// </summary>
    public static int[] hexin_unlock_count = new int[]{ 10, 6, 7, 8, 9, 10, 10 };//解锁头盔id

    public static string HeXin_tip(int p_id)
    {
        string str = string.Empty;
        // Id 0 uses string 124, and ids 1 to 6 use 118 to 123 in order. Any other id returns an
        // empty string.
        switch (p_id)
        {
            case 0: str = God.Instance.GetString(124); break;
            case 1: str = God.Instance.GetString(118); break;
            case 2: str = God.Instance.GetString(119); break;
            case 3: str = God.Instance.GetString(120); break;
            case 4: str = God.Instance.GetString(121); break;
            case 5: str = God.Instance.GetString(122); break;
            case 6: str = God.Instance.GetString(123); break;
        }
        return str;
    }

    /// <summary>
    /// 返回第一个尚未收集的头部光环碎片编号
    /// </summary>
    /// <returns></returns>
    public static int RandomHeXinChip()
    {
        int id = 0;
        List<int> list = new List<int>();
        // Only chips 0 to 5 are checked, and list stays in ascending order, so list[0] is the
        // smallest missing id. Example: with HEXIN_POOL holding 0, 1 and 3, list is 2, 4, 5 and
        // the result is 2. When all six are held, the result is 0, the same as when only chip 0 is
        // missing.
        for (int i = 0; i < 6; i++)
        {
            if (!GameDataManager.Instance.gameData.HEXIN_POOL.Contains(i))
            {
                list.Add(i);
            }
        }
        if (list.Count > 0)
        {
            id = list[0];
        }
        return id;
    }

    /// <summary>
    /// 获取不同的头部光环碎片图片 jinbi_piece  cheng_piece   huang_piece  lv_piece   zi_piece
    /// </summary>
    /// <returns></returns>
    public static string GetChipImage(int p_id)
    {
        string str = string.Empty;
        // Ids 1 to 5 have sprite names; 0 and any other id give an empty string.
        switch (p_id)
        {
            case 1: str = "jinbi_piece"; break;
            case 2: str = "zi_piece"; break;
            case 3: str = "cheng_piece"; break;
            case 4: str = "lv_piece"; break;
            case 5: str = "huang_piece"; break;
        }
        return str;
    }

    /// <summary>
    /// 金币掉落额外加成
    /// </summary>
    /// <returns></returns>
    public static int GoldAdd()
    {
        if (GameDataManager.Instance.gameData.HEXIN_ID == 1 || GameDataManager.Instance.gameData.HEXIN_ID == 6)
        {
            return 3;
        }
        return 0;
    }

    /// <summary>
    /// 吸收速度加成
    /// </summary>
    /// <returns></returns>
    public static float RangeAdd()
    {
        if (GameDataManager.Instance.gameData.HEXIN_ID == 2 || GameDataManager.Instance.gameData.HEXIN_ID == 6)
        {
            return 0.2f;
        }
        return 0f;
    }

    /// <summary>
    /// 暴击伤害概率提升
    /// </summary>
    /// <returns></returns>
    public static int ATKAdd()
    {
        if (GameDataManager.Instance.gameData.HEXIN_ID == 3 || GameDataManager.Instance.gameData.HEXIN_ID == 6)
        {
            // Random.Range with int bounds excludes 100, so the values 0 to 19 give a 20 percent
            // chance of the 50 bonus on each call.
            if (Random.Range(0, 100) < 20)
            {
                return 50;
            }
            return 0;
        }
        return 0;
    }

    /// <summary>
    /// 光环提升回复次数
    /// </summary>
    /// <returns></returns>
    public static int ReviveAdd()
    {
        if (GameDataManager.Instance.gameData.HEXIN_ID == 4 || GameDataManager.Instance.gameData.HEXIN_ID == 6)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// 敌人移动速度降低
    /// </summary>
    /// <returns></returns>
    public static float EnemySpeedAdd()
    {
        if (GameDataManager.Instance.gameData.HEXIN_ID == 5 || GameDataManager.Instance.gameData.HEXIN_ID == 6)
        {
            return 0.7f;
        }
        // Unlike the other bonuses, the neutral value here is 1f rather than 0.
        return 1f;
    }


}
