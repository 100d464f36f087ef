/*
 * Spawner and pool for Enemy instances, one pool list per EnemyType. Create reuses a pooled enemy
 * of that type only once at least _reuseDelay seconds have passed since it was recycled; otherwise
 * it instantiates the prefab. It then positions, registers, activates and inits the enemy. Recycle
 * and ClearAllEnemy both go through PutInPool, which unregisters the enemy, releases it,
 * timestamps it, deactivates it and files it by type. _enemyCache holds only live enemies and the
 * pool only inactive ones.
 */
using System.Collections.Generic;
using UnityEngine;
using BigNumber;

/// <summary>
/// 敌人管理器：创建、回收敌人（对象池），统计场上存活的敌人
/// </summary>
public class EnemyManager : MonoBehaviour
{
    private static EnemyManager _instance;
    public static EnemyManager Instance { get { return _instance; } }

    /// <summary>
    /// 敌人预制体在 Resources 下的目录，文件名为 EnemyType 的名字（Enemy01 ... Enemy12）
    /// </summary>
    private string _enemyPath = "Enemy/";

    /// <summary>
    /// 场上存活的敌人（含分裂出的小怪）
    /// </summary>
    private List<Enemy> _enemyCache = new List<Enemy>();
    // 对象池，按类型存放已回收（未激活）的敌人
    private Dictionary<EnemyType, List<Enemy>> _enemyPool = new Dictionary<EnemyType, List<Enemy>>();

    /// <summary>
    /// 场上存活的敌人数量
    /// </summary>
    public int activeEnemyCount { get { return _enemyCache.Count; } }

    /// <summary>
    /// 回收后至少过这么多秒才再次取用
    /// </summary>
    private float _reuseDelay = 2f;

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 创建敌人
    /// </summary>
    /// <param name="p_type">类型</param>
    /// <param name="p_pos">出生位置</param>
    /// <param name="p_bigLv">体型等级，大于1的敌人死亡时分裂</param>
    /// <param name="p_hp">血量</param>
    /// <param name="p_dir">移动方向</param>
    public Enemy Create(EnemyType p_type, Vector3 p_pos, int p_bigLv, BigInteger p_hp, Vector3 p_dir)
    {
        Enemy t_enemy = null;
        if (_enemyPool.ContainsKey(p_type))
        {
            // 只复用回收已久的敌人：光环、黑洞、无人机要在下一次结算时先看到它已死亡（hp <= 0）并移除
            for (int i = 0; i < _enemyPool[p_type].Count; i++)
            {
                // Takes the first entry old enough. Example: recycled at 10.0 s, it is skipped at
                // 11.5 s and reused at 12.0 s.
                if (Time.time - _enemyPool[p_type][i].recycleTime >= _reuseDelay)
                {
                    t_enemy = _enemyPool[p_type][i];
                    _enemyPool[p_type].RemoveAt(i);
                    break;
                }
            }
        }
        if (t_enemy == null)
        {
            GameObject t_object = Instantiate(Resources.Load(_enemyPath + p_type.ToString())) as GameObject;
            // Renaming drops Unity's "(Clone)" suffix, so the object name equals the type name.
            t_object.name = p_type.ToString();
            t_object.transform.parent = transform;
            t_enemy = t_object.GetComponent<Enemy>();
        }

        // The position is set before SetActive, and Init runs after it, so the enemy appears at
        // p_pos with its OnEnable subscription already in place when Init calls RefreshScale.
        t_enemy.transform.position = p_pos;
        _enemyCache.Add(t_enemy);
        t_enemy.gameObject.SetActive(true);
        t_enemy.Init(p_type, p_bigLv, p_hp, p_dir);
        return t_enemy;
    }

    /// <summary>
    /// 敌人死亡后回收；场上已无敌人时立即检查本波是否结束（不等 LevelManager 每秒一次的检查）
    /// </summary>
    public void Recycle(Enemy p_enemy)
    {
        PutInPool(p_enemy);
        // Checked after removal. Because Enemy.Death spawns its split children before calling
        // Recycle, a splitting enemy never brings the count to zero here.
        if (_enemyCache.Count <= 0)
        {
            LevelManager.Instance.CheckAllEnemyDeath();
        }
    }

    /// <summary>
    /// 回收场上所有敌人（关卡结束时），不触发过关检查
    /// </summary>
    public void ClearAllEnemy()
    {
        // 倒序遍历，PutInPool 会把敌人从 _enemyCache 中移除
        for (int i = _enemyCache.Count - 1; i >= 0; i--)
        {
            PutInPool(_enemyCache[i]);
        }
    }

    private void PutInPool(Enemy p_enemy)
    {
        _enemyCache.Remove(p_enemy);
        // 离场的敌人血量记为 <= 0，仍引用它的脚本（光环、黑洞、无人机）据此把它移除
        p_enemy.Release();
        p_enemy.recycleTime = Time.time;
        p_enemy.gameObject.SetActive(false);
        if (!_enemyPool.ContainsKey(p_enemy.type))
        {
            // Pool lists are created the first time an enemy of that type is recycled.
            _enemyPool.Add(p_enemy.type, new List<Enemy>());
        }
        _enemyPool[p_enemy.type].Add(p_enemy);
    }
}
