/*
 * Drives one pooled enemy through its life. EnemyManager activates it and calls Init, which resets
 * all per-spawn state. Update then moves it each frame: toward a live black hole if one is set,
 * otherwise along _direction, scaled by prop and core modifiers and bounced at the world bounds.
 * Bullet hits arrive through a Trigger2DEventListener on a child body and go to Hurt, as do
 * callers using Hurt directly; the first drop to hp <= 0 runs Death. Death counts the kill, drops
 * gold and props, splits, and hands the enemy back to EnemyManager. _alive gates movement and
 * damage, so a recycled instance does nothing until its next Init.
 */
using System.Collections.Generic;
using UnityEngine;
using BigNumber;

/// <summary>
/// 敌人：沿出生方向移动，碰到屏幕边界反弹；被子弹和光环伤害，死亡时掉落金币、道具，
/// 体型等级大于1时分裂成两个小一级的敌人，然后回到对象池
/// </summary>
public class Enemy : MonoBehaviour
{
    /// <summary>
    /// 血量。死亡或离场后保持 <= 0，引用它的脚本据此移除
    /// </summary>
    public BigInteger hp = 0;
    /// <summary>
    /// 黑洞炸弹，不为空时被吸向它
    /// </summary>
    public Transform blackHole;
    /// <summary>
    /// 受伤减速系数，进入玩家光环时为 0.3
    /// </summary>
    public float speedLimit_hurt = 1f;
    /// <summary>
    /// 体型等级 1..5
    /// </summary>
    public int bigLv = 1;
    public EnemyType type;

    /// <summary>
    /// 回收进对象池的时间（Time.time）
    /// </summary>
    internal float recycleTime;

    private float _speed = 1.5f;                //基础移动速度（单位/秒）
    private float _speed_blackHole = 5f;        //被黑洞吸引的速度
    private float _speed_xueRuo = 0.5f;         //敌人速度削弱道具的倍率
    private float _speed_jiaSu = 1.5f;          //敌人加速道具的倍率
    private Vector3 _direction = Vector3.down;  //移动方向
    private BigInteger _hp_create = 0;          //出生血量，分裂出的小怪各得一半
    private bool _alive;
    private Transform _body;                    //带碰撞体的子物体

    /// <summary>
    /// Runs once per instance, not once per reuse from the pool, so the trigger handler is added
    /// only once.
    /// </summary>
    private void Awake()
    {
        // 碰撞体在名字含 "Enemy" 的直接子物体上（Weapon003/005 用 parent.GetComponent<Enemy>() 找回来）
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name.Contains(God.NAME_ENEMY))
            {
                _body = transform.GetChild(i);
                break;
            }
        }
        // If no direct child's name contains God.NAME_ENEMY, _body stays null and this line
        // throws.
        Trigger2DEventListener.Get(_body.gameObject).mTriggerEnter += BodyTriggerEnter;
    }

    private void OnEnable()
    {
        // Subscribes only while active. Pooled enemies are deactivated, so OnDisable unsubscribes
        // them and they are not rescaled while waiting in the pool.
        PropManager.Instance.event_prop_direnBianDa += RefreshScale;
    }

    private void OnDisable()
    {
        PropManager.Instance.event_prop_direnBianDa -= RefreshScale;
    }

    /// <summary>
    /// 出生（新建或从对象池取出后由 EnemyManager 调用）
    /// </summary>
    public void Init(EnemyType p_type, int p_bigLv, BigInteger p_hp, Vector3 p_dir)
    {
        type = p_type;
        bigLv = p_bigLv;
        hp = p_hp;
        _hp_create = p_hp;
        _direction = p_dir;
        speedLimit_hurt = 1f;
        blackHole = null;
        _alive = true;
        RefreshScale();
    }

    /// <summary>
    /// 离场（死亡或清场），由 EnemyManager 回收时调用
    /// </summary>
    public void Release()
    {
        _alive = false;
        blackHole = null;
        if (hp > 0)
            hp = 0;
    }

    /// <summary>
    /// 体型随等级变化，"敌人大变身"道具期间翻倍
    /// </summary>
    private void RefreshScale()
    {
        // Example: bigLv 1 gives 0.75 and bigLv 5 gives 1.75; with EnemyBodyx2 active, 1.75
        // becomes 3.5.
        float t_scale = 0.5f + 0.25f * bigLv;
        if (PropManager.Instance.ContainProp(PropType.EnemyBodyx2))
            t_scale *= 2f;
        transform.localScale = Vector3.one * t_scale;
    }

    private void Update()
    {
        if (!_alive)
            return;
        // 被黑洞抓住时吸向黑洞
        if (blackHole != null && blackHole.gameObject.activeInHierarchy)
        {
            // MoveTowards never passes the target. The return skips normal movement and the edge
            // bounce while the pull lasts.
            transform.position = Vector3.MoveTowards(transform.position, blackHole.position, _speed_blackHole * Time.deltaTime);
            return;
        }
        // The factors multiply. Example: with both the slowing and the speeding prop active, 0.5 ×
        // 1.5 leaves 0.75 of the base speed.
        float t_speed = _speed * speedLimit_hurt * HeXinMgr.EnemySpeedAdd();
        if (PropManager.Instance.ContainProp(PropType.EnemySpeed_XueRuo))
            t_speed *= _speed_xueRuo;
        if (PropManager.Instance.ContainProp(PropType.DiRenJiaSu))
            t_speed *= _speed_jiaSu;

        // The enemy still moves to t_pos even past a bound, so it can sit outside by up to one
        // step. The direction tests below stop it from flipping back and forth while it is
        // outside.
        Vector3 t_pos = transform.position + _direction * (t_speed * Time.deltaTime);
        // 越过屏幕边界且仍朝外走时，把该方向的分量取反
        if ((t_pos.x < God.Instance.MIN_WORLD.x && _direction.x < 0) || (t_pos.x > God.Instance.MAX_WORLD.x && _direction.x > 0))
            _direction.x = -_direction.x;
        if ((t_pos.y < God.Instance.MIN_WORLD.y && _direction.y < 0) || (t_pos.y > God.Instance.MAX_WORLD.y && _direction.y > 0))
            _direction.y = -_direction.y;
        transform.position = t_pos;
    }

    /// <summary>
    /// 玩家子弹、副武器子弹打中：按当前副武器火力扣血，子弹回收
    /// </summary>
    private void BodyTriggerEnter(Collider2D p_other)
    {
        if (!_alive)
            return;
        string t_name = p_other.name;
        if (!t_name.Contains(God.NAME_PLAYER_BULLET) && !t_name.Contains(God.NAME_WUQI_BULLET))
            return;
        // 黑洞炸弹自己每秒结算伤害，不当作子弹回收
        if (p_other.GetComponentInParent<WuQiBullet006>() != null)
            return;
        // The bullet component is looked up on the collider's parents. The activeSelf check drops
        // a bullet already returned to its pool by another enemy.
        UbhBullet t_bullet = p_other.GetComponentInParent<UbhBullet>();
        if (t_bullet != null)
        {
            // 同一帧里已被别的敌人回收的子弹不再生效
            if (!t_bullet.gameObject.activeSelf)
                return;
            UbhObjectPool.instance.ReleaseBullet(t_bullet);
        }
        // Damage comes from the currently equipped sub-weapon at FUWUQI_ID and its attack level,
        // not from the bullet that hit.
        FuWuQiProperty t_property = GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID];
        ConfigFuWuQi t_config = PlayerManager.Instance.GetConfigWuQi(t_property.PROPERTY_TYPE, t_property.PROPERTY_ATK_LV);
        Hurt(new BigInteger(t_config.atk));
    }

    /// <summary>
    /// 受到伤害（参数已是最终伤害），血量降到 0 以下时死亡，只死一次
    /// </summary>
    public void Hurt(BigInteger p_damage)
    {
        // Together with Death clearing _alive, this makes Death run once even when several hits
        // land in the same frame.
        if (!_alive)
            return;
        hp = hp - p_damage;
        if (hp <= 0)
        {
            Death();
        }
    }

    /// <summary>
    /// _alive is cleared first, so hits or Hurt calls arriving during the drops and the split are
    /// ignored.
    /// </summary>
    private void Death()
    {
        _alive = false;
        Vector3 t_pos = transform.position;
        LevelManager.Instance.enemy_count_death++;
        EffectManager.Instance.Play("ExplosionFireballBlue", t_pos);
        AudioManager.Instance.Play("Sound_death");
        DropGold(t_pos);
        DropProp(t_pos);
        // 先分裂再回收，场上数量不会中途归零
        Split(t_pos);
        EnemyManager.Instance.Recycle(this);
    }

    /// <summary>
    /// 掉落金币：当前副武器价值等级的 glod_value，核心加成 GoldAdd 按每点 10% 计
    /// </summary>
    private void DropGold(Vector3 p_pos)
    {
        // Example: glod_value 100 with GoldAdd 3 gives 100 + 300 / 10 = 130. The division is
        // integer division, so fractions of a tenth are lost.
        BigInteger t_gold = new BigInteger(LevelManager.Instance.cache_goldConfig.glod_value);
        t_gold = t_gold + t_gold * HeXinMgr.GoldAdd() / 10;
        GoldAnimation.Instance.CreateGold(p_pos, t_gold);
    }

    /// <summary>
    /// 按关卡配置的概率（百分比）掉落：现金关先掉一次现金，否则从本关道具池和宝箱中随机
    /// </summary>
    private void DropProp(Vector3 p_pos)
    {
        LevelConfig t_config = LevelManager.Instance.levelConfig;
        // Random.Range(int, int) excludes its upper bound, giving 0..99. Probability 30 drops on
        // 30% of deaths, 0 never drops and 100 or more always drops.
        if (Random.Range(0, 100) >= t_config.Probability)
            return;
        // On a money level only the first successful drop becomes cash; the money_create flag
        // sends later drops to the prop pool.
        if (God.Instance.isMoneyLevel && !LevelManager.Instance.money_create)
        {
            LevelManager.Instance.money_create = true;
            PropManager.Instance.Create(PropType.Money, p_pos);
            return;
        }
        List<PropType> t_pool = LevelManager.Instance.propTypePool;
        // 多出的一格是宝箱，PropManager 保证一关只出一个
        int t_index = Random.Range(0, t_pool.Count + 1);
        PropManager.Instance.Create(t_index < t_pool.Count ? t_pool[t_index] : PropType.Box, p_pos);
    }

    /// <summary>
    /// 分裂成两个小一级的敌人，方向左右各偏 45 度，各得出生血量的一半
    /// </summary>
    private void Split(Vector3 p_pos)
    {
        if (bigLv <= 1)
            return;
        // Halves the spawn hp, not the remaining hp. Example: 9 gives 4 to each child, and 1 gives
        // 0, which the clamp raises to 1.
        BigInteger t_hp = _hp_create / 2;
        if (t_hp < 1)
            t_hp = 1;
        EnemyManager.Instance.Create(type, p_pos, bigLv - 1, t_hp, RotateZ(_direction, 45f));
        EnemyManager.Instance.Create(type, p_pos, bigLv - 1, t_hp, RotateZ(_direction, -45f));
    }

    /// <summary>
    /// Standard 2D rotation about z, counter-clockwise for positive angles, with z set to 0.
    /// Example: (0, -1) at 45° gives (0.707, -0.707), and at -45° gives (-0.707, -0.707).
    /// </summary>
    private static Vector3 RotateZ(Vector3 p_dir, float p_angle)
    {
        double t_rad = p_angle * Mathf.PI / 180f;
        float t_cos = (float)System.Math.Cos(t_rad);
        float t_sin = (float)System.Math.Sin(t_rad);
        return new Vector3(p_dir.x * t_cos - p_dir.y * t_sin, p_dir.x * t_sin + p_dir.y * t_cos, 0);
    }
}
