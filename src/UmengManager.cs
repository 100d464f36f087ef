/*
 * Forwards level start, finish and fail to welvabex.LyAnalytics_c, passing the level number as a
 * decimal string.
 */
using UnityEngine;

/// <summary>
/// 统计管理器：关卡开始、完成、失败交给 SDK 的关卡统计。由场景放置，Awake 时设置 Instance
/// </summary>
public class UmengManager : MonoBehaviour
{
    private static UmengManager _instance;
    public static UmengManager Instance { get { return _instance; } }

    private void Awake()
    {
        // Instance stays null until an object with this component has woken.
        _instance = this;
    }

    public void StartLevel(int p_level)
    {
        welvabex.LyAnalytics_c.Welvabex_Analytics_startLevel(p_level.ToString());
    }

    public void FinishLevel(int p_level)
    {
        welvabex.LyAnalytics_c.Welvabex_Analytics_finishLevel(p_level.ToString(), string.Empty);
    }

    public void FailLevel(int p_level)
    {
        welvabex.LyAnalytics_c.Welvabex_Analytics_failLevel(p_level.ToString(), string.Empty);
    }
}
