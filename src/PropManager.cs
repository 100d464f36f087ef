/*
 * Spawns pickup objects, records which timed effects are active and ends each effect on its own
 * timer. Create loads or reuses a pickup object from a per-name pool and adds it to _propCache,
 * and Recycle deactivates it and moves it back to the pool. GetProp records an effect type,
 * applies it and schedules a matching End_ method through Unity's named Invoke. Each End_ method
 * removes the type and refreshes the players, and picking up the same type again cancels its
 * pending end and restarts the timer. PropClear and ClearAllProp cancel pending timers and empty
 * the lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 道具管理器
/// </summary>
public class PropManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so Instance is null until this component has woken, and a later instance
	/// overwrites an earlier one.
	/// </summary>
	private static PropManager _instance;
    public static PropManager Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// 数据缓存
    /// </summary>
    private List<Prop> _propCache = new List<Prop>();
    /// <summary>
    /// 当前已有道具
    /// </summary>
    private List<PropType> _hasProp = new List<PropType>();

    /// <summary>
    /// Counts boxes spawned by Create; while it is above zero, further box requests are refused
    /// until ClearAllProp sets it back to zero.
    /// </summary>
    private int _propBoxCount;
    /// <summary>
    /// Seconds each effect lasts; with 10, shot speed doubling drops its multiplier at 5 s and ends
    /// at 10 s.
    /// </summary>
    private float _propDuration = 10;
    /// <summary>
    /// 射速翻倍的倍数
    /// </summary>
    public int fanBei_count_shotSpeed;
    /// <summary>
    /// 生成道具的渲染层级
    /// </summary>
    int orderInLayer = 100;
    /// <summary>
    /// Resources folder prefix; with name "Prop003", Create loads "Prop/Prop003".
    /// </summary>
    string _propPath = "Prop/";
    /// <summary>
    /// Scratch references used by Create, set back to null after each use.
    /// </summary>
    GameObject _tempPropObject;
    Prop _tempProp;

    // 对象池
    Dictionary<string, List<Prop>> _propPool = new Dictionary<string, List<Prop>>();

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 清除所有道具
    /// </summary>
    public void ClearAllProp()
    {
        // Resetting the box counter lets Create spawn a box again, subject to its LevelManager
        // check.
        _propBoxCount = 0;
        // Walks from the end so that, if Recycle removes the entry from _propCache as this class's
        // Recycle does, indices not yet visited stay in place.
        for (int i = _propCache.Count - 1; i >= 0; i--)
        {
            _propCache[i].Recycle();
        }
        // PropClear drops every effect type and cancels its end timer; ClearPlayer2 then plays the
        // teammate's init animation and recycles it 3 seconds later.
        PropClear();
        ClearPlayer2();
    }
    /// <summary>
    /// 清除玩家2
    /// </summary>
    public void ClearPlayer2()
    {
        // A destroyed Unity object compares as false, so this checks both that the manager exists
        // and that a live teammate is present.
        if (PlayerManager.Instance && PlayerManager.Instance.player_2)
        {
            PlayerManager.Instance.player_2.uiAnimation.SetAnimation(PlayerUIAnimationType.init);
            // The 3-second delay gives the init animation time to play; GetProp cancels this
            // pending call if the teammate effect is picked up again within that window.
            Invoke("RecylePlayer2", 3);
        }
    }
    /// <summary>
    /// 是否已经存在某个Prop
    /// </summary>
    /// <param name="p_type"></param>
    /// <returns></returns>
    public bool ContainProp(PropType p_type)
    {
        return _hasProp.Contains(p_type);
    }

    /// <summary>
    /// 清除正在生效的道具
    /// </summary>
    public void PropClear()
    {
        // Types are dropped directly without running the End_ methods, so no bullet colour or shot
        // speed refresh happens here.
        _hasProp.Clear();
        if (IsInvoking("End_HuoLi_QiangHua"))
            CancelInvoke("End_HuoLi_QiangHua");
        if (IsInvoking("End_ShotSpeed_FanBei"))
            CancelInvoke("End_ShotSpeed_FanBei");
        if (IsInvoking("End_EnemySpeed_XueRuo"))
            CancelInvoke("End_EnemySpeed_XueRuo");
        if (IsInvoking("End_ZhaoHuanDuiYou"))
            CancelInvoke("End_ZhaoHuanDuiYou");
        if (IsInvoking("End_DianShiChengJin"))
            CancelInvoke("End_DianShiChengJin");
        if (IsInvoking("End_DongLiSuoJian"))
            CancelInvoke("End_DongLiSuoJian");
        if (IsInvoking("End_DiRenJiaSu"))
            CancelInvoke("End_DiRenJiaSu");
        if (IsInvoking("End_EnemyBodyx2"))
            CancelInvoke("End_EnemyBodyx2");
        fanBei_count_shotSpeed = 0;
    }
    /// <summary>
    /// 获取某个道具
    /// </summary>
    /// <param name="p_type"></param>
    public void GetProp(PropType p_type)
    {
        // Duplicates are skipped, so each type appears at most once and a single Remove in its
        // End_ method clears it.
        if (!_hasProp.Contains(p_type))
            _hasProp.Add(p_type);
        // The buff display is notified on every pickup, including repeats of an effect that is
        // already active.
        View_buffTimer.Instance.AddBuff(p_type);
        switch (p_type)
        {
            case PropType.HuoLi_QiangHua:
                // 火力强化
                PlayerManager.Instance.player.RefreshBulletColor();
                if (PlayerManager.Instance.player_2 != null)
                    PlayerManager.Instance.player_2.RefreshBulletColor();
                // Cancelling before Invoke makes a repeat pickup restart the full duration instead
                // of keeping the earlier end time.
                if (IsInvoking("End_HuoLi_QiangHua"))
                    CancelInvoke("End_HuoLi_QiangHua");
                Invoke("End_HuoLi_QiangHua", _propDuration);
                break;
            case PropType.ShotSpeed_FanBei:
                // 射速翻倍
                fanBei_count_shotSpeed = 1;
                PlayerManager.Instance.player.RefreshShotSpeed();
                if (PlayerManager.Instance.player_2 != null)
                    PlayerManager.Instance.player_2.RefreshShotSpeed();
                if (IsInvoking("End_ShotSpeed_FanBei"))
                    CancelInvoke("End_ShotSpeed_FanBei");
                if (IsInvoking("Refresh_ShotSpeed_FanBei"))
                    CancelInvoke("Refresh_ShotSpeed_FanBei");
                Invoke("End_ShotSpeed_FanBei", _propDuration);
                // With _propDuration 10 this fires at 5 s, before the end at 10 s.
                Invoke("Refresh_ShotSpeed_FanBei", _propDuration * 0.5f);
                break;
            case PropType.EnemySpeed_XueRuo:
                // 敌人速度削弱
                if (IsInvoking("End_EnemySpeed_XueRuo"))
                    CancelInvoke("End_EnemySpeed_XueRuo");
                Invoke("End_EnemySpeed_XueRuo", _propDuration);
                break;
            case PropType.ZhaoHuanDuiYou:
                // 召唤队友
                if (IsInvoking("End_ZhaoHuanDuiYou"))
                {
                    // A pending end means the teammate is already in play, so only the timer is
                    // restarted below.
                    CancelInvoke("End_ZhaoHuanDuiYou");
                }
                else
                {
                    if (PlayerManager.Instance.player_2 != null)
                    {
                        // A teammate that exists without a pending end is leaving after
                        // End_ZhaoHuanDuiYou or ClearPlayer2; cancelling its recycle and stopping
                        // its tweens keeps it in play.
                        if (IsInvoking("RecylePlayer2"))
                        {
                            CancelInvoke("RecylePlayer2");
                        }
						iTween.Stop(PlayerManager.Instance.player_2.gameObject);
                    }
                    else
                    {
                        // With no teammate yet, one is created at the start position and given the
                        // current bullet colour.
                        PlayerManager.Instance.Create(PlayerType.Player2, PlayerUIAnimation.POSITION_PLAYER_INIT);
                        PlayerManager.Instance.player_2.RefreshBulletColor();
                    }
                }
                Invoke("End_ZhaoHuanDuiYou", _propDuration);
                break;
            case PropType.DianShiChengJin:
                // 点石成金
                PlayerManager.Instance.player.RefreshBulletColor();
                if (PlayerManager.Instance.player_2 != null)
                    PlayerManager.Instance.player_2.RefreshBulletColor();
                if (IsInvoking("End_DianShiChengJin"))
                    CancelInvoke("End_DianShiChengJin");
                Invoke("End_DianShiChengJin", _propDuration);
                break;
            case PropType.DongLiSuoJian:
                // 动力锁剑
                if (IsInvoking("End_DongLiSuoJian"))
                    CancelInvoke("End_DongLiSuoJian");
                Invoke("End_DongLiSuoJian", _propDuration);
                break;
            case PropType.DiRenJiaSu:
                // 敌人加速
                if (IsInvoking("End_DiRenJiaSu"))
                    CancelInvoke("End_DiRenJiaSu");
                Invoke("End_DiRenJiaSu", _propDuration);
                break;
            case PropType.EnemyBodyx2:
                // 敌人大变身
                if (event_prop_direnBianDa != null)
                    event_prop_direnBianDa();
                // The same event is raised at the start and at the end; handlers can tell them
                // apart with ContainProp(PropType.EnemyBodyx2), which is true here and false in
                // End_EnemyBodyx2 because the type is removed there before raising.
                if (IsInvoking("End_EnemyBodyx2"))
                    CancelInvoke("End_EnemyBodyx2");
                Invoke("End_EnemyBodyx2", _propDuration);
                break;
            default:
                break;
        }
    }
    
    void End_HuoLi_QiangHua()
    {
        // The type is removed before the refresh calls, the mirror of GetProp, which adds it
        // before them.
        _hasProp.Remove(PropType.HuoLi_QiangHua);
        PlayerManager.Instance.player.RefreshBulletColor();
        if (PlayerManager.Instance.player_2 != null)
            PlayerManager.Instance.player_2.RefreshBulletColor();
    }
    /// <summary>
    /// 刷新射速翻倍的倍率
    /// </summary>
    void Refresh_ShotSpeed_FanBei()
    {
        // Zeroing the multiplier and refreshing ends the doubled rate halfway through, while the
        // type is still recorded.
        fanBei_count_shotSpeed = 0;
        PlayerManager.Instance.player.RefreshShotSpeed();
        if (PlayerManager.Instance.player_2 != null)
            PlayerManager.Instance.player_2.RefreshShotSpeed();
    }
    void End_ShotSpeed_FanBei()
    {
        _hasProp.Remove(PropType.ShotSpeed_FanBei);
        PlayerManager.Instance.player.RefreshShotSpeed();
        if (PlayerManager.Instance.player_2 != null)
            PlayerManager.Instance.player_2.RefreshShotSpeed();
    }
    void End_EnemySpeed_XueRuo()
    {
        _hasProp.Remove(PropType.EnemySpeed_XueRuo);
    }
    void RecylePlayer2()
    {
        // The 3-second delay can outlast the manager or the teammate, so both are checked again
        // when it fires.
        if (PlayerManager.Instance && PlayerManager.Instance.player_2)
        {
            PlayerManager.Instance.Recycle(PlayerManager.Instance.player_2);
            // Clearing the reference lets GetProp create a fresh teammate on the next pickup.
            PlayerManager.Instance.player_2 = null;
        }
    }
    void End_ZhaoHuanDuiYou()
    {
        if (_hasProp.Contains(PropType.ZhaoHuanDuiYou))
        {
            _hasProp.Remove(PropType.ZhaoHuanDuiYou);
        }
        if (PlayerManager.Instance && PlayerManager.Instance.player_2)
        {
            PlayerManager.Instance.player_2.uiAnimation.SetAnimation(PlayerUIAnimationType.init);
            // Same exit sequence as ClearPlayer2.
            Invoke("RecylePlayer2", 3);
        }
    }
    void End_DianShiChengJin()
    {
        _hasProp.Remove(PropType.DianShiChengJin);
        PlayerManager.Instance.player.RefreshBulletColor();
        if (PlayerManager.Instance.player_2 != null)
            PlayerManager.Instance.player_2.RefreshBulletColor();
    }
    void End_DongLiSuoJian()
    {
        _hasProp.Remove(PropType.DongLiSuoJian);
    }
    void End_DiRenJiaSu()
    {
        _hasProp.Remove(PropType.DiRenJiaSu);
    }
    void End_EnemyBodyx2()
    {
        _hasProp.Remove(PropType.EnemyBodyx2);
        if (event_prop_direnBianDa != null)
            event_prop_direnBianDa();
    }

    /// <summary>
    /// Raised by the enemy enlargement effect at its start and at its end; null when no handler is
    /// attached.
    /// </summary>
    public System.Action event_prop_direnBianDa;

    /// <summary>
    /// 创建道具
    /// </summary>
    /// <param name="p_type"></param>
    /// <param name="p_pos"></param>
    public void Create(PropType p_type, Vector3 p_pos)
    {
        // Each effect type maps to one prefab name, which also becomes the object name and the
        // pool key that Recycle uses.
        string name = "";
        switch (p_type)
        {
            case PropType.HuoLi_QiangHua:
                name = "Prop001";
                break;
            case PropType.ShotSpeed_FanBei:
                name = "Prop002";
                break;
            case PropType.EnemySpeed_XueRuo:
                name = "Prop003";
                break;
            case PropType.ZhaoHuanDuiYou:
                name = "Prop004";
                break;
            case PropType.DianShiChengJin:
                name = "Prop005";
                break;
            case PropType.DongLiSuoJian:
                name = "Prop006";
                break;
            case PropType.DiRenJiaSu:
                name = "Prop007";
                break;
            case PropType.EnemyBodyx2:
                name = "Prop008";
                break;
            case PropType.Box:
                // 本局尚未获得宝箱 且 场上没有其他宝箱
                if ((LevelManager.Instance.get_box_count > 0))
                    return;
                // One box per round: refused if the level already counts a collected box or this
                // manager has spawned one since the last ClearAllProp.
                if (_propBoxCount > 0)
                    return;
                // Counted at spawn, so a box recycled during the round still blocks another.
                _propBoxCount++;
                name = "PropBox";
                break;
            case PropType.Money:
                name = "PropMoney";
                break;
            default:
                break;
        }
        // A new object is made when no pool exists for the name or that pool is empty; otherwise
        // an inactive pooled one is reused.
        if (!_propPool.ContainsKey(name) || _propPool[name].Count <= 0)
        {
            // The sorting order is set only on new instances; pooled ones keep the value they
            // already have.
            _tempPropObject = Instantiate(Resources.Load(_propPath + name)) as GameObject;
            _tempPropObject.GetComponentInChildren<SpriteRenderer>().sortingOrder = orderInLayer;
            _tempPropObject.name = name;
            _tempPropObject.transform.position = p_pos;
            _tempPropObject.transform.parent = transform;
            // The type is assigned only at creation; reused objects keep theirs, which matches
            // because each name belongs to a single type.
            _tempProp = _tempPropObject.AddComponent<Prop>();
            _tempProp.type = p_type;
            _tempProp.Play();
            _propCache.Add(_tempProp);
            _tempProp = null;
            _tempPropObject = null;
        }
        else
        {
            // Only inactive entries are taken; if every entry is active, this call spawns nothing.
            for (int i = 0; i < _propPool[name].Count; i++)
            {
                if (!_propPool[name][i].gameObject.activeSelf)
                {
                    _tempProp = _propPool[name][i];
                    // Removing and then breaking at once keeps the loop from continuing over
                    // shifted indices.
                    _propPool[name].RemoveAt(i);
                    _tempProp.transform.position = p_pos;
                    _tempProp.gameObject.SetActive(true);
                    _propCache.Add(_tempProp);
                    _tempProp.Play();
                    _tempProp = null;
                    break;
                }
            }
        }
    }

    // 回收至对象池
    public void Recycle(Prop p_prop)
    {
        // The key is the object name that Create assigned, so a recycled prop returns to the list
        // for its prefab.
        p_prop.gameObject.SetActive(false);
        if (!_propPool.ContainsKey(p_prop.name))
        {
            _propPool.Add(p_prop.name, new List<Prop>());
        }
        _propPool[p_prop.name].Add(p_prop);
        // Once out of _propCache, the prop is no longer reached by ClearAllProp.
        _propCache.Remove(p_prop);
    }
}
