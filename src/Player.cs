/*
 * Drives a player ship: Player1 follows touch drags or keys within the world bounds, while any
 * other ship type, when the ZhaoHuanDuiYou prop is held, bounces around those bounds on its own.
 * Enemies entering the gear collider are put on a list that the AttackUpdate coroutine damages
 * every _fireCd seconds. RefreshBulletColor derives that interval, the gear spin rate, the attack
 * object's scale and the gear and halo sprites from the shot speed level, the HeXin data and the
 * held props, and SetShot reruns it. Contacts on the body collider go through HitCheck, which
 * releases enemy bullets, collects props and reports enemy hits to LevelManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BigNumber;
public class Player : MonoBehaviour
{
    /// <summary>
    /// Set in Start by every Player, including a second ship, so it refers to whichever started
    /// last.
    /// </summary>
    public static Player Instance;
    public int _hp = 1;
    public const string NAME_ENEMY_BULLET = "EnemyBullet";

    private const string AXIS_HORIZONTAL = "Horizontal";
    private const string AXIS_VERTICAL = "Vertical";
    public PlayerType type;
    /// <summary>
    /// Cap in units per second on Update's step toward _targetPos and the base of the second ship's
    /// speed; it switches between the normal 40 and the limited 10 as enemies add or remove speed
    /// limits.
    /// </summary>
    private float _moveSpeed = 40f;
    private float _moveSpeed_normal = 40f;
    private float _moveSpeed_limit = 10f;
    public HeXin mHeXin;
    public PlayerUIAnimation uiAnimation;
    public GameObject bulletType_normal;
    public GameObject bulletType_qiangHua;
    public GameObject bulletType_gold;
    public GameObject bulletType_double;
    public GameObject sanJiao_death;
    public GameObject sanJiao_alive;
    public GameObject wuAnimation;
    public GameObject hpBody;
    /// <summary>
    /// Enemies currently inside the gear collider; AttackUpdate damages each one on every tick.
    /// </summary>
    private List<Enemy> _warning_enemys = new List<Enemy>();

    public Transform gear;
    public Transform gear_speedLine;
    public GameObject gearCollision;
    public SpriteRenderer gear_image;
    public SpriteRenderer halo_image;
    public bool firstTouch = true;
    /// <summary>
    /// Gear spin in degrees per second, set by RefreshBulletColor.
    /// </summary>
    private float speed_gear = 60f;
    public int hp { get { return _hp; } }
    /// <summary>
    /// Drops the ship to the limited speed when the first limiting enemy arrives; an enemy is
    /// listed once, so repeated calls from it count as one.
    /// </summary>
    public void AddSpeedLimit(Enemy p_enemy)
    {
        if (_limitEnemys.Count <= 0)
        {
            _moveSpeed = _moveSpeed_limit;
        }
        if (!_limitEnemys.Contains(p_enemy))
        {
            _limitEnemys.Add(p_enemy);
        }
    }
    /// <summary>
    /// Undoes one enemy's limit and also prunes listed enemies whose hp is zero or below, so dead
    /// limiters don't hold the ship slow. The normal speed returns only once the list is empty:
    /// with two limiters listed, removing one keeps speed 10 and removing the second restores 40.
    /// </summary>
    public void RemoveSpeedLimit(Enemy p_enemy)
    {
        if (_limitEnemys.Contains(p_enemy))
        {
            _limitEnemys.Remove(p_enemy);
        }
        // Walks backwards so RemoveAt does not shift an unvisited entry into the current index.
        for (int i = _limitEnemys.Count - 1; i >= 0; --i)
        {
            if (_limitEnemys[i].hp <= 0)
            {
                _limitEnemys.RemoveAt(i);
            }
        }
        if (_limitEnemys.Count <= 0)
        {
            _moveSpeed = _moveSpeed_normal;
        }
    }
    public void Init()
    {
        RefreshBulletColor();
    }
    private BigInteger _atk = 0;
    private float _fireCd = 0.5f;
    private List<Enemy> _limitEnemys = new List<Enemy>();
    /// <summary>
    /// Besides refreshing the shot settings, it sets firstTouch again and pins _targetPos to the
    /// current position, so Update does not pull the ship toward a target left over from earlier.
    /// </summary>
    public void SetShot(bool p_active)
    {
        RefreshBulletColor();
        RefreshShotSpeed();
        firstTouch = true;
        _targetPos = transform.position;
    }

    /// <summary>
    /// Recomputes everything the held props affect; it runs on SetShot, on creation through
    /// RefreshShotSpeed, and whenever the HeXin id event fires.
    /// </summary>
    public void RefreshBulletColor()
    {
        if (mHeXin)
        {
            mHeXin.SetHeXin(GameDataManager.Instance.gameData.HEXIN_ID);
        }
        // Config for the saved shot speed level; its shotSpeed sets both the fire interval and the
        // gear spin.
        PlayerConfig config = LFramework.ConfigLoadManager.playerConfig.GetData(GameDataManager.Instance.gameData.PLAYER_SHOTSPEED_LV);

        if (PropManager.Instance.ContainProp(PropType.HuoLi_QiangHua) || PropManager.Instance.ContainProp(PropType.DianShiChengJin)
            || PropManager.Instance.ContainProp(PropType.ShotSpeed_FanBei))
        {
            // Any of the three boost props halves the interval, so the aura hits twice as often.
            // For example, shotSpeed 4 gives 0.25 s normally and 0.125 s boosted. A shotSpeed of
            // zero gives an infinite interval.
            _fireCd = 1f / config.shotSpeed;
            _fireCd /= 2f;
            // With shotSpeed 4 the gear turns 25*4*1.8 = 180 degrees per second here, against 100
            // in the unboosted branch; the speed-line overlay is shown only in this branch.
            speed_gear = 25f * config.shotSpeed * 1.8f;
            gear_speedLine.gameObject.SetActive(true);
        }
        else
        {
            _fireCd = 1f / config.shotSpeed;
            speed_gear = 25f * config.shotSpeed;
            gear_speedLine.gameObject.SetActive(false);
        }

        // Scale of the attack object: 1 without ShotSpeed_FanBei, otherwise 1.2 plus 0.3 per
        // fanBei_count_shotSpeed, and HeXinMgr.RangeAdd is added in both cases. For example, a
        // count of 2 gives 1.8 before the HeXin bonus.
        float range = ((PropManager.Instance.ContainProp(PropType.ShotSpeed_FanBei)) ? 1.2f + 0.3f * PropManager.Instance.fanBei_count_shotSpeed : 1);
        range += HeXinMgr.RangeAdd();

        // Stopping any running tween first keeps an earlier ScaleTo from competing with this one
        // over the 0.5 s animation.
        iTween.Stop(obj_atk);
        iTween.ScaleTo(obj_atk, new Vector3(range, range, range), 0.5f);
        // Sprite set: O when both HuoLi_QiangHua and DianShiChengJin are held, R or G when only
        // one of them is, B when neither; the gear uses its _speed variant while ShotSpeed_FanBei
        // is held.
        if (PropManager.Instance.ContainProp(PropType.HuoLi_QiangHua) && PropManager.Instance.ContainProp(PropType.DianShiChengJin))
        {
            gear_image.sprite = Resources.Load((PropManager.Instance.ContainProp(PropType.ShotSpeed_FanBei)) ? "Image/O_gear_speed" : "Image/O_gear", typeof(Sprite)) as Sprite;
            halo_image.sprite = Resources.Load("Image/O_halo", typeof(Sprite)) as Sprite;
        }
        else if (PropManager.Instance.ContainProp(PropType.HuoLi_QiangHua))
        {
            gear_image.sprite = Resources.Load((PropManager.Instance.ContainProp(PropType.ShotSpeed_FanBei)) ? "Image/R_gear_speed" : "Image/R_gear", typeof(Sprite)) as Sprite;
            halo_image.sprite = Resources.Load("Image/R_halo", typeof(Sprite)) as Sprite;
        }
        else if (PropManager.Instance.ContainProp(PropType.DianShiChengJin))
        {
            gear_image.sprite = Resources.Load((PropManager.Instance.ContainProp(PropType.ShotSpeed_FanBei)) ? "Image/G_gear_speed" : "Image/G_gear", typeof(Sprite)) as Sprite;
            halo_image.sprite = Resources.Load("Image/G_halo", typeof(Sprite)) as Sprite;
        }
        else
        {
            gear_image.sprite = Resources.Load((PropManager.Instance.ContainProp(PropType.ShotSpeed_FanBei)) ? "Image/B_gear_speed" : "Image/B_gear", typeof(Sprite)) as Sprite;
            halo_image.sprite = Resources.Load("Image/B_halo", typeof(Sprite)) as Sprite;
        }
    }

    public void RefreshShotSpeed()
    {
        RefreshBulletColor();
    }
    /// <summary>
    /// Wires the trigger callbacks of the gear and body colliders and subscribes RefreshBulletColor
    /// to HeXin id changes.
    /// </summary>
    void Start()
    {
        Instance = this;
        SetHitAnimation(false);
        if (mHeXin)
        {
            mHeXin.SetHeXin(GameDataManager.Instance.gameData.HEXIN_ID);
        }
        Trigger2DEventListener.Get(gearCollision).mTriggerEnter = GearTriggerEnter;
        Trigger2DEventListener.Get(gearCollision).mTriggerExit = GearTriggerExit;
        Trigger2DEventListener.Get(hpBody).mTriggerEnter = OnBodyTriggerEnter2D;
        GameDataManager.Instance.event_heXin_id.AddListener(RefreshBulletColor, true);
    }

    public GameObject obj_atk;
    /// <summary>
    /// Unity stops an object's coroutines when it is deactivated, so a pooled ship reactivated by
    /// PlayerManager.Create starts one fresh attack loop here.
    /// </summary>
    void OnEnable()
    {
        StartCoroutine(AttackUpdate());
    }

    /// <summary>
    /// Any collider whose name contains Enemy passes the name test, but only those with an Enemy on
    /// themselves or a parent are tracked; the enemy's speedLimit_hurt is 0.3 while inside, and
    /// GearTriggerExit or AttackUpdate puts it back to 1.
    /// </summary>
    void GearTriggerEnter(Collider2D p_other)
    {
        if (p_other.name.Contains("Enemy"))
        {
            Enemy enemy = p_other.GetComponentInParent<Enemy>();
            if (enemy != null)
            {
                // Listed once, however many of its colliders enter.
                if (!_warning_enemys.Contains(enemy))
                {
                    _warning_enemys.Add(enemy);
                }
                enemy.speedLimit_hurt = 0.3f;
            }
        }
    }
    /// <summary>
    /// Restores speedLimit_hurt only for enemies that were tracked; a lookup that finds no Enemy
    /// gives null, which GearTriggerEnter never adds.
    /// </summary>
    void GearTriggerExit(Collider2D p_other)
    {
        if (p_other.name.Contains("Enemy"))
        {
            Enemy enemy = p_other.GetComponentInParent<Enemy>();
            if (_warning_enemys.Contains(enemy))
            {
                enemy.speedLimit_hurt = 1f;
                _warning_enemys.Remove(enemy);
            }
        }
    }
    /// <summary>
    /// Waits _fireCd, then hits every living tracked enemy with the player attack plus the HeXin
    /// percentage bonus; enemies at zero hp or below are restored and dropped. The interval is read
    /// anew before each wait, so a RefreshBulletColor change takes effect from the next tick.
    /// </summary>
    IEnumerator AttackUpdate()
    {
        while (true)
        {
            yield return new WaitForSeconds(_fireCd);
            for (int i = _warning_enemys.Count - 1; i >= 0; --i)
            {
                // Unity's object test is false for a destroyed enemy, which is then passed over.
                if (_warning_enemys[i])
                {
                    if (_warning_enemys[i].hp > 0)
                    {
                        int heXinAdd = HeXinMgr.ATKAdd();
                        if (heXinAdd > 0)
                        {
                            EffectManager.Instance.Play("SoftFightAction_adv", _warning_enemys[i].transform.position + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f), 0f));
                        }
                        // heXinAdd is a percentage bonus. For example, atk 10 and 50 gives 10 +
                        // 10*50/100 = 15.
                        _warning_enemys[i].Hurt(LevelManager.Instance.player_atk + LevelManager.Instance.player_atk * heXinAdd / 100);
                        EffectManager.Instance.Play("SoftFightAction", _warning_enemys[i].transform.position + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f), 0f));
                        AudioManager.Instance.Play("Laser_Shoot2_", null, 0.1f);
                        // With DianShiChengJin held each hit also spawns one gold at the enemy.
                        if (PropManager.Instance.ContainProp(PropType.DianShiChengJin))
                        {
                            GoldAnimation.Instance.CreateGold(_warning_enemys[i].transform.position, 1, 1);
                        }
                    }
                    else
                    {
                        _warning_enemys[i].speedLimit_hurt = 1f;
                        _warning_enemys.RemoveAt(i);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Only Player1 has the triangle visuals; true shows the hit sprite and false the normal one.
    /// </summary>
    public void SetHitAnimation(bool p_play)
    {
        if (type != PlayerType.Player1)
        {
            return;
        }
        if (p_play)
        {
            sanJiao_alive.SetActive(false);
            sanJiao_death.SetActive(true);
        }
        else
        { 
            sanJiao_alive.SetActive(true);
            sanJiao_death.SetActive(false);
        }
    }
    /// <summary>
    /// The gear spins every frame before the leveling check, so it keeps turning outside play;
    /// movement runs only while leveling.
    /// </summary>
    void Update()
    {
        gear.Rotate(Vector3.back * speed_gear * Time.deltaTime);
        if (gear_speedLine.gameObject.activeSelf)
        {
            gear_speedLine.Rotate(Vector3.back * speed_gear * Time.deltaTime);
        }

        if (!LevelManager.Instance.leveling)
        {
            return;
        }

        if (type == PlayerType.Player1)
        {
            if (UbhUtil.IsMobilePlatform())
            {
                TouchMove();
            }
            else
            {
                KeyMove();
            }
            // Touch feeds _targetPos through TouchMove; KeyMove moves the ship directly and sets
            // _targetPos to where it moved. MoveTowards caps the step at _moveSpeed per second,
            // which is the place where the speed limit applies.
            transform.position = Vector3.MoveTowards(transform.position, _targetPos, _moveSpeed * Time.deltaTime);
        }
        else if (PropManager.Instance.ContainProp(PropType.ZhaoHuanDuiYou))
        {
            _targetPos = PlayerManager.Instance.player.transform.position;
            float dis = Vector3.Distance(transform.position, _targetPos);
            // At normal speed the step is (0.4, 0.6) times 40/5 = 8, about 5.8 units per second.
            // Each axis is forced to point back inside once the ship passes a bound; using Abs
            // rather than negating keeps it from flipping again while the ship is still outside on
            // the next frame.
            transform.Translate(_direction_player2 * _moveSpeed / 5f * Time.deltaTime);
            if (transform.position.x < God.Instance.MIN_WORLD.x)
            {
                _direction_player2.x = Mathf.Abs(_direction_player2.x);
            }
            if (transform.position.x > God.Instance.MAX_WORLD.x)
            {
                _direction_player2.x = -Mathf.Abs(_direction_player2.x);
            }
            if (transform.position.y > God.Instance.MAX_WORLD.y)
            {
                _direction_player2.y = -Mathf.Abs(_direction_player2.y);
            }
            if (transform.position.y < God.Instance.MIN_WORLD.y)
            {
                _direction_player2.y = Mathf.Abs(_direction_player2.y);
            }
        }
    }

    Vector3 _direction_player2 = new Vector3(0.4f, 0.6f, 0);
    Vector2 m_tempVector2 = Vector2.zero;
    /// <summary>
    /// Raw axes are -1, 0 or 1; normalizing keeps a diagonal as fast as a straight move, so (1, 1)
    /// becomes about (0.71, 0.71).
    /// </summary>
    void KeyMove()
    {
        m_tempVector2.x = Input.GetAxisRaw(AXIS_HORIZONTAL);
        m_tempVector2.y = Input.GetAxisRaw(AXIS_VERTICAL);
        // On desktop the first key press after SetShot plays the part of the first touch.
        if (m_tempVector2.x != 0 || m_tempVector2.y != 0)
        {
            firstTouch = false;
        }

        Move(m_tempVector2.normalized);
    }

    /// <summary>
    /// Turns a press, drag and release on mouse button 0 into a target position, and shows
    /// view_gameBlack on release.
    /// </summary>
    void TouchMove()
    {
        float nowXpos = 0;
        float nowYpos = 0;
        
        if (Input.GetMouseButtonDown(0))
        {
            // A new press hides view_gameBlack if it is showing.
            if (UIMananger.Instance.view_gameBlack.activeSelf)
            {
                UIMananger.Instance.view_gameBlack.SetActive(false);
            }
            m_isTouch = true;
            Vector3 temp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The offset from the ship to the press point is kept, so dragging moves the ship by
            // the finger's motion instead of snapping it under the finger; with the camera depth
            // unchanged, the target also keeps the ship's z.
            _recordPlanePos = temp - transform.position;
            nowXpos = temp.x;
            nowYpos = temp.y;
        }
        else if (Input.GetMouseButton(0))
        {
            Vector3 temp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            nowXpos = temp.x;
            nowYpos = temp.y;
            if (m_isTouch)
            {
                m_tempVector2.x = (nowXpos - m_lastXpos) * 10f;
                m_tempVector2.y = (nowYpos - m_lastYpos) * 10f;

                _targetPos = temp - _recordPlanePos;
                _targetPos.x = Mathf.Clamp(_targetPos.x, God.Instance.MIN_WORLD.x, God.Instance.MAX_WORLD.x);
                _targetPos.y = Mathf.Clamp(_targetPos.y, God.Instance.MIN_WORLD.y, God.Instance.MAX_WORLD.y);
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // Shows view_gameBlack only during play, after the first touch and while
            // Time.timeScale is not 0; the first release after SetShot only clears firstTouch.
            if (LevelManager.Instance.leveling && !firstTouch && Time.timeScale != 0)
            {
                UIMananger.Instance.view_gameBlack.SetActive(true);
            }
            firstTouch = false;
            m_isTouch = false;
        }

        m_lastXpos = nowXpos;
        m_lastYpos = nowYpos;
    }

    /// <summary>
    /// Steps 8 units per second along the direction, clamped to the world bounds, and syncs
    /// _targetPos so Update's MoveTowards has nothing left to do.
    /// </summary>
    void Move(Vector2 direction)
    {
        var pos = (Vector2)transform.position;
        pos += direction * 8f * Time.deltaTime;
        pos.x = Mathf.Clamp(pos.x, God.Instance.MIN_WORLD.x, God.Instance.MAX_WORLD.x);
        pos.y = Mathf.Clamp(pos.y, God.Instance.MIN_WORLD.y, God.Instance.MAX_WORLD.y);
        // Key movement is ignored while firstTouch is set; KeyMove clears it on a key press.
        if (!firstTouch)
        {
            transform.position = pos;
            _targetPos = pos;
        }
    }

    void OnBodyTriggerEnter2D(Collider2D c)
    {
        HitCheck(c.transform);
    }
    void OnBodyTriggerEnter(Collider c)
    {
    }
    void HitCheck(Transform colTrans)
    {
        var colName = colTrans.name;
        // Outside play only props are handled.
        if (!LevelManager.Instance.leveling && !colName.Contains("Prop"))
        {
            return;
        }
        // The bullet's UbhBullet sits on the collider's parent and is handed back to the pool.
        if (colName.Contains(NAME_ENEMY_BULLET))
        {
            var bullet = colTrans.parent.GetComponent<UbhBullet>();
            UbhSingletonMonoBehavior<UbhObjectPool>.instance.ReleaseBullet(bullet, false);
        }
        else if (colName.Contains("Prop"))
        {
            AudioManager.Instance.Play("Prop", null);
            EffectManager.Instance.Play("MagicNovaBlue", transform.position);
            _tempProp = colTrans.GetComponent<Prop>();
            _tempProp.Recycle();
            if (_tempProp.type == PropType.Box)
            {
                // A box is added only while get_box_count is below 1.
                if (LevelManager.Instance.get_box_count < 1)
                {
                    LevelManager.Instance.AddBox();
                }
            }
            else if (_tempProp.type == PropType.Money)
            {
                // Money adds only while get_money_count is 0, and less as MONEY_COUNT grows: under
                // 3 adds 0.1 to 0.3, from 3 up to 6 adds 0.05 to 0.1, and 6 or more adds 0.01 to
                // 0.03.
                if (LevelManager.Instance.get_money_count == 0)
                {
                    if (GameDataManager.Instance.gameData.MONEY_COUNT < 3)
                    {
                        LevelManager.Instance.get_money_count += Random.Range(0.1f, 0.3f);
                    }
                    else if (GameDataManager.Instance.gameData.MONEY_COUNT < 6)
                    {
                        LevelManager.Instance.get_money_count += Random.Range(0.05f, 0.1f);
                    }
                    else
                    {
                        LevelManager.Instance.get_money_count += Random.Range(0.01f, 0.03f);
                    }
                }
            }
            else if (LevelManager.Instance.leveling)
            {
                PropManager.Instance.GetProp(_tempProp.type);
            }
            _tempProp = null;
        }
        // A name containing EnemyBullet also contains Enemy, so bullets reach here too; contact is
        // ignored while the revive effect is active and in the level whose config id is 1.
        if (colName.Contains("Enemy") && !wuAnimation.activeSelf)
        {
            if (LevelManager.Instance.levelConfig.id == 1)
            {
                return;
            }
            LevelManager.Instance.HitPlayer();
        }
    }

    /// <summary>
    /// Shows the revive effect, which makes HitCheck ignore enemy contact, and ends it after 5
    /// seconds through Invoke, which finds EndReviveEffect by its name.
    /// </summary>
    public void Revive()
    {
        wuAnimation.SetActive(true);
        Invoke("EndReviveEffect", 5f);
    }

    public void EndReviveEffect()
    {
        wuAnimation.SetActive(false);
        // Resets the renderer to opaque white for the next revive.
        wuAnimation.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
    }

    private Prop _tempProp;
    private bool m_isTouch;
    private Vector3 _recordPlanePos = Vector3.zero;
    /// <summary>
    /// Point Update moves Player1 toward; set by touch drags, key moves and SetShot.
    /// </summary>
    private Vector3 _targetPos = Vector3.zero;
    private float m_lastXpos;
    private float m_lastYpos;
}
