/*
 * Runs one level at a time. EnterLevel resets the per-level counters and loads the level, gold and
 * player configs. It then builds the full list of enemies to spawn, which the CreateEnemy
 * coroutine releases in waves. A once-a-second check started in Start launches the next wave
 * whenever no enemies are active and spawning has paused, and calls Win after the last wave.
 * Player hits lead to a delayed revive screen or to Death; Win and Death both end in ExitLevel,
 * which stops coroutines, restarts the check loop, clears the scene and records the result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LFramework;
using BigNumber;

public class LevelManager : MonoBehaviour
{
    private static LevelManager _instance;
    public static LevelManager Instance { get => _instance; }

    /// <summary>
    /// Index into _enemy_init_pool of the next enemy CreateEnemy will spawn.
    /// </summary>
    private int _enemyCreateIndex = 0;              //创建数量
    /// <summary>
    /// Exclusive end index of the current wave; when it equals the pool count, the current wave is
    /// the last one.
    /// </summary>
    private int _enemyCreateTargetIndex = 0;        //目标创建数量

    private LevelConfig _levelConfig;               //关卡配置
    private GoldConfig _cache_goldConfig;

    /// <summary>
    /// Enemy type ids from the level config's comma-separated foeid, each parsed as an int when
    /// InitEnemyInfo picks one at random.
    /// </summary>
    private string[] _enemyTypePool;

    public LevelConfig levelConfig { get => _levelConfig; }
    public GoldConfig cache_goldConfig { get => _cache_goldConfig; }

    /// <summary>
    /// Doubled while PropManager reports the HuoLi_QiangHua prop, so callers see the boosted value
    /// without _player_atk changing.
    /// </summary>
    public BigNumber.BigInteger player_atk { get { return _player_atk * (PropManager.Instance.ContainProp(PropType.HuoLi_QiangHua) ? 2 : 1); } } //玩家攻击力
    private BigNumber.BigInteger _get_gold_count = 0;
    public BigNumber.BigInteger get_gold_count { get => _get_gold_count; }
    private int _get_box_count = 0;
    public int get_box_count { get => _get_box_count; }
    private float _get_money_count = 0;
    public float get_money_count { get => _get_money_count; set { _get_money_count = value; event_money_count.SendEvent(); } }
    private int _enemy_count_death = 0;                 //小怪击杀数
    public int enemy_count_death
    {
        get { return _enemy_count_death; }
        // Assigning levelProgress only triggers its recalculation; the assigned 0 is ignored.
        set { _enemy_count_death = value; levelProgress = 0; }
    }
    private int _levelProgress = 0;
    public int levelProgress
    {
        get { return _levelProgress; }
        // The value passed in is ignored; the setter finds the largest percentage i for which
        // kills reach ceil(total/100*i). Example: a total of 50 with 10 kills gives 20, since
        // ceil(0.5*20)=10 but ceil(0.5*21)=11. With a total of 0 the first step passes and the
        // result is 100.
        set
        {
            _levelProgress = 0;
            for (int i = 100; i > 0; i--)
            {
                if (_enemy_count_death >= Mathf.CeilToInt((level_enemy_count_total / 100f) * i))
                {
                    _levelProgress = i;
                    break;
                }
            }
            event_level_progress.SendEvent();
        }
    }

    public FreeEventListener event_get_gold_count = new FreeEventListener();
    public FreeEventListener event_get_box_count = new FreeEventListener();
    public FreeEventListener event_level_progress = new FreeEventListener();
    public FreeEventListener event_money_count = new FreeEventListener();

    /// <summary>
    /// Weighted kill target summed by InitEnemyInfo from each enemy's bigLv, not the number of pool
    /// entries.
    /// </summary>
    public int level_enemy_count_total = 0;             //需要击杀的小怪数量
    /// <summary>
    /// Rebuilt on each EnterLevel: four props, plus two more once UNLOCK_LEVEL_COUNT exceeds 15.
    /// </summary>
    public List<PropType> propTypePool = new List<PropType>();

    public bool money_create;


    void Awake() { _instance = this; }
    /// <summary>
    /// Once a second for this object's lifetime, checks whether the current wave is cleared.
    /// ExitLevel starts it again after its StopAllCoroutines.
    /// </summary>
    private IEnumerator Start()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            CheckAllEnemyDeath();
        }
    }

    /// <summary>
    /// True while a wave is spawning and between levels, which keeps CheckAllEnemyDeath from
    /// starting a wave or a win.
    /// </summary>
    private bool _createEnemying = true; //当前正在创建敌人
    public void EnterLevel(int p_lv)
    {
        ironSourceMgr.Instance.LoadInterstitial();
        God.Instance.gameTimes++;
        // A money level is forced after two levels in a row without one; otherwise it is a 50%
        // roll.
        if (God.Instance.noMoneylevel >= 2 || Random.Range(0, 100) < 50)
        {
            God.Instance.isMoneyLevel = true;
            God.Instance.noMoneylevel = 0;
        }
        else
        {
            God.Instance.isMoneyLevel = false;
            God.Instance.noMoneylevel++;
        }
        UmengManager.Instance.StartLevel(p_lv);
        levelSettle = SettleType.Null;

        // Cleared here, then set again at once by CreateEnemy, which runs synchronously up to its
        // first yield when started below.
        _createEnemying = false;

        // Levels 0 to 3 show their teaching screen only while their gameData flag is still 0, and
        // the flag is set before it shows.
        if (p_lv < 4 && GameDataManager.Instance.gameData.teach[p_lv] == 0)
        {
            GameDataManager.Instance.gameData.teach[p_lv] = 1;
            View_teach.Instance.SetTeach(p_lv, false);
        }

        ClearEnemyInfo();
        propTypePool.Clear();
        propTypePool.Add(PropType.HuoLi_QiangHua);
        propTypePool.Add(PropType.ShotSpeed_FanBei);
        propTypePool.Add(PropType.DianShiChengJin);
        propTypePool.Add(PropType.ZhaoHuanDuiYou);
        if (GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT > 15)          //过15关开启道具
        {
            propTypePool.Add(PropType.DiRenJiaSu);
            propTypePool.Add(PropType.EnemyBodyx2);
        }
        reviveTimes = 0;
        leveling = true;
        _levelConfig = LFramework.ConfigLoadManager.levelConfig.GetData(p_lv);
        _cache_goldConfig = ConfigLoadManager.goldConfig.GetData(GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_COST_LV);
        _player_atk = new BigInteger(ConfigLoadManager.playerConfig.GetData(GameDataManager.Instance.gameData.PLAYER_ATK_LV).atk);
        // The config and this type pool must be set before InitEnemyInfo reads them.
        _enemyTypePool = _levelConfig.foeid.Split(new char[] { ',' });
        InitEnemyInfo();
        _enemy_count_death = 0;
        _get_gold_count = 0;
        _get_box_count = 0;
        _get_money_count = 0;
        money_create = false;
        // Starts the first wave, whose end index InitEnemyInfo has already set through
        // ResetEnemyCreateTarget.
        StartCoroutine(CreateEnemy());
        // Recomputes progress from the reset kill count and the new total, and fires the progress
        // event.
        levelProgress = 0;

        PlayerManager.Instance.SetShot(true);
    }

    public void ExitLevel(bool p_win, bool jump = false)
    {
        if (p_win)
        {
            UmengManager.Instance.FinishLevel(_levelConfig.id);
            levelSettle = SettleType.Win;
        }
        else
        {
            if (!jump)
            {
                UmengManager.Instance.FailLevel(_levelConfig.id);
            }
            levelSettle = SettleType.Fail;
        }
        UIMananger.Instance.view_gameBlack.SetActive(false);
        leveling = false;
        StopCoroutine(CreateEnemy());
        // This also ends the once-a-second loop from Start, which is why Start is started again
        // below.
        StopAllCoroutines();
        // Until the next EnterLevel the wave check finds nothing to spawn.
        _createEnemying = true;
        StartCoroutine(Start());
        ClearLevel();
        UIMananger.Instance.view_game.SetActive(false);
        // A jump exit returns straight to the main view without touching saved data. A normal exit
        // banks the collected boxes, unlocks one more level on a win, shows the over view and
        // saves.
        if (!jump)
        {
            if (p_win)
            {
                GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT += 1;
            }
            else
            {
                PlayerManager.Instance.player.uiAnimation.SetInitPosition();
            }
            GameDataManager.Instance.gameData.BOX_COUNT += get_box_count;
            UIMananger.Instance.view_over.SetActive(true);
            GameDataManager.Instance.Save();
        }
        else
        {
            UIMananger.Instance.view_main.SetActive(true);
            PlayerManager.Instance.player.uiAnimation.SetInitPosition();
        }
    }

    public void CheckAllEnemyDeath()
    {
        // Acts only when the field is empty and no wave is spawning. A level whose last wave is
        // out ends in Win, which ignores repeat calls once IEWin clears leveling.
        if (EnemyManager.Instance.activeEnemyCount <= 0 && !_createEnemying)
        {
            if (_enemyCreateTargetIndex == _enemy_init_pool.Count)
            {
                // Written to the field directly, so no progress event is sent here.
                _levelProgress = 100;
                Win();
            }
            else
            {
                ResetEnemyCreateTarget();
                StartCoroutine(CreateEnemy());
            }
        }
    }

    public int reviveTimes = 0;
    public bool leveling = false;                       //是否正在游戏中
    public SettleType levelSettle = SettleType.Null;

    /// <summary>
    /// Runs through Invoke by name from HitPlayer, so renaming it breaks that call.
    /// </summary>
    private void ReviveView()
    {
        PlayerManager.Instance.player.SetHitAnimation(false);
        // Levels with id 3 or lower show teaching screen 2 in place of the revive view.
        if (Instance.levelConfig.id <= 3)
        {
            View_teach.Instance.SetTeach(2, true);
        }
        else
        {
            UIMananger.Instance.view_revive.SetActive(true);
        }
    }

 

    public void HitPlayer()                             //玩家被击中
    {
        // Clearing leveling pauses CreateEnemy until Revive sets it again. The player gets one
        // revive plus HeXinMgr.ReviveAdd(), counted by reviveTimes, which EnterLevel resets.
        Instance.leveling = false;
        UIMananger.Instance.view_gameBlack.SetActive(false);
        if (Instance.reviveTimes < 1 + HeXinMgr.ReviveAdd())
        {
            PlayerManager.Instance.player.SetShot(false);
            PlayerManager.Instance.player.SetHitAnimation(true);
            Invoke("ReviveView", 2f);
        }
        else
        {
            Death();
        }
    }

    public void Death()                                 //玩家死亡
    {
        StartCoroutine(IEDeath());
    }

    /// <summary>
    /// Plays the death effect and sound, waits about 2.2 seconds in total, then exits the level as
    /// a loss.
    /// </summary>
    private IEnumerator IEDeath()
    {
        EffectManager.Instance.Play("ExplosionFireballBlue", PlayerManager.Instance.player.transform.position);
        AudioManager.Instance.Play("Sound_death");
        PlayerManager.Instance.player.SetShot(false);
        yield return new WaitForSeconds(0.2f);
        PlayerManager.Instance.player.uiAnimation.SetInitPosition();
        yield return new WaitForSeconds(2f);
        ExitLevel(false);
    }

    public void Win()
    {
        // IEWin clears leveling first, so once a win starts, further calls return here.
        if (!leveling) return;
        StartCoroutine(IEWin());
    }
    private IEnumerator IEWin()
    {
        leveling = false;
        UIMananger.Instance.view_gameBlack.SetActive(false);
        PlayerManager.Instance.player.SetShot(false);
        levelSettle = SettleType.Win;
        yield return new WaitForSeconds(1f);
        PlayerManager.Instance.player.uiAnimation.SetAnimation(PlayerUIAnimationType.end);
        yield return new WaitForSeconds(2f);
        ExitLevel(true);
    }

    /// <summary>
    /// Restores normal time, uses up one revive, and lets CreateEnemy resume spawning by setting
    /// leveling.
    /// </summary>
    public void Revive()                                //玩家复活
    {
        Time.timeScale = 1f;
        reviveTimes++;
        leveling = true;

        PlayerManager.Instance.player.SetShot(true);
        PlayerManager.Instance.player.Revive();
    }

    /// <summary>
    /// Called by ExitLevel after its coroutines are stopped, so no new enemies appear after the
    /// clear.
    /// </summary>
    public void ClearLevel()                            //清理当前关卡的场景信息
    {
        EnemyManager.Instance.ClearAllEnemy();
        PropManager.Instance.ClearAllProp();
        PlayerManager.Instance.player.EndReviveEffect();
        PlayerManager.Instance.SetShot(false);
    }


    public void AddGold(BigInteger p_count) { _get_gold_count += p_count; event_get_gold_count.SendEvent(); }
    public void AddBox() { _get_box_count++; event_get_box_count.SendEvent(); }

    /// <summary>
    /// Everything needed to spawn one enemy, fixed when the level starts so waves only replay the
    /// list.
    /// </summary>
    public class EnemyCreateInfo
    {
        public EnemyType type;
        public BigInteger hp;
        public int bigLv;
        public Vector3 pos;
        public EnemyCreateInfo(EnemyType p_type, BigInteger p_hp, int p_bigLv, Vector3 p_pos)
        {
            type = p_type;
            hp = p_hp;
            bigLv = p_bigLv;
            pos = p_pos;
        }
    }

    private BigInteger _player_atk = 0;                 //玩家攻击力

    /// <summary>
    /// The whole level's spawn list in spawn order, with the boss, if any, last.
    /// </summary>
    private List<EnemyCreateInfo> _enemy_init_pool = new List<EnemyCreateInfo>();

    /// <summary>
    /// Entries are appended in call order, which is the order CreateEnemy spawns them.
    /// </summary>
    private void AddEnemyInfo(int p_id, EnemyCreateInfo p_info)
    {
        _enemy_init_pool.Add(p_info);
    }

    private void ClearEnemyInfo()
    {
        _enemyCreateIndex = 0;
        _enemyCreateTargetIndex = 0;
        _enemy_init_pool.Clear();
    }

    /// <summary>
    /// Wave size is the pool count divided by the config's Number, using integer division. Example:
    /// with 10 entries and Number 3, the ends go 3, then 6, then 9; another step would reach 12, so
    /// the end jumps to 10 and the final wave holds 4. Reaching the end shows the prompt, told
    /// whether a boss exists.
    /// </summary>
    private void ResetEnemyCreateTarget()
    {
        int p_targetCreateCount = _enemy_init_pool.Count / _levelConfig.Number;
        _enemyCreateTargetIndex += p_targetCreateCount;
        if (p_targetCreateCount <= 0 || _enemyCreateTargetIndex >= _enemy_init_pool.Count || _enemyCreateTargetIndex + p_targetCreateCount >= _enemy_init_pool.Count)
        {
            _enemyCreateTargetIndex = _enemy_init_pool.Count;
            View_game.Instance.ShowPrompt(_levelConfig.bossid != 0);
        }
    }

    private void InitEnemyInfo()
    {
        BigInteger sum_blood = new BigInteger(0);                               //当前关总血量
        BigInteger total_blood = new BigInteger(_levelConfig.blood_total);      //全关总血量
        // Keeps adding enemies until their summed hp reaches blood_total, so the enemy count
        // varies from run to run.
        while (sum_blood < total_blood)
        {
            Vector3 p_enemyPos = Vector3.zero;                                      //敌人生成位置
            // Spawn points lie on the edge of the MIN_WORLD to MAX_WORLD rectangle: 0 top, 1
            // bottom, 2 right, 3 left.
            int randomPos = Random.Range(0, 4);
            switch (randomPos)
            {
                case 0: p_enemyPos = new Vector3(Random.Range(God.Instance.MIN_WORLD.x, God.Instance.MAX_WORLD.x), God.Instance.MAX_WORLD.y, 0); break;
                case 1: p_enemyPos = new Vector3(Random.Range(God.Instance.MIN_WORLD.x, God.Instance.MAX_WORLD.x), God.Instance.MIN_WORLD.y, 0); break;
                case 2: p_enemyPos = new Vector3(God.Instance.MAX_WORLD.x, Random.Range(God.Instance.MIN_WORLD.y, God.Instance.MAX_WORLD.y), 0); break;
                case 3: p_enemyPos = new Vector3(God.Instance.MIN_WORLD.x, Random.Range(God.Instance.MIN_WORLD.y, God.Instance.MAX_WORLD.y), 0); break;
            }
            EnemyType p_enemyType = (EnemyType)int.Parse(_enemyTypePool[Random.Range(0, _enemyTypePool.Length)]);      //敌人类型
            // Integer Random.Range excludes the upper bound, so regular enemies get bigLv 1 to 4,
            // and the boss uses 5.
            int p_enemyBigLv = Random.Range(1, 5);
            BigInteger p_enemy_min_hp = new BigInteger(_levelConfig.blood_low);                                         //敌人血量下限
            BigInteger p_enemy_max_hp = new BigInteger(_levelConfig.blood_high);                                        //敌人血量上限
            // The divisor is 1 to 9. Example: blood_low 100 and blood_high 1000 give 1000 for a
            // divisor of 1 and 200 for a divisor of 9.
            BigInteger p_enemy_hp = p_enemy_min_hp + (p_enemy_max_hp - p_enemy_min_hp) / Random.Range(1, 10);
            sum_blood += p_enemy_hp;
            EnemyCreateInfo p_create_enemy_info = new EnemyCreateInfo(p_enemyType, p_enemy_hp, p_enemyBigLv, p_enemyPos);
            AddEnemyInfo(0, p_create_enemy_info);
        }

        if (_levelConfig.bossid != 0)
        {
            Vector3 p_enemyPos = Vector3.zero;
            int randomPos = Random.Range(0, 4);
            switch (randomPos)
            {
                case 0: p_enemyPos = new Vector3(Random.Range(God.Instance.MIN_WORLD.x, God.Instance.MAX_WORLD.x), God.Instance.MAX_WORLD.y, 0); break;
                case 1: p_enemyPos = new Vector3(Random.Range(God.Instance.MIN_WORLD.x, God.Instance.MAX_WORLD.x), God.Instance.MIN_WORLD.y, 0); break;
                case 2: p_enemyPos = new Vector3(God.Instance.MAX_WORLD.x, Random.Range(God.Instance.MIN_WORLD.y, God.Instance.MAX_WORLD.y), 0); break;
                case 3: p_enemyPos = new Vector3(God.Instance.MIN_WORLD.x, Random.Range(God.Instance.MIN_WORLD.y, God.Instance.MAX_WORLD.y), 0); break;
            }

            // Based on the configured attack for the player's level, without the prop doubling
            // that player_atk applies.
            BigInteger p_hp = new BigInteger(ConfigLoadManager.playerConfig.GetData(GameDataManager.Instance.gameData.PLAYER_ATK_LV).atk) * 100;
            EnemyCreateInfo p_create_enemy_info = new EnemyCreateInfo((EnemyType)_levelConfig.bossid, p_hp, 5, p_enemyPos);         //boss血量为100刀
            AddEnemyInfo(0, p_create_enemy_info);
        }

        level_enemy_count_total = 0;
        for (int i = 0; i < _enemy_init_pool.Count; i++)
        {
            AddEnemyTotalCount(_enemy_init_pool[i].bigLv);
        }
        // Sets the first wave's end before EnterLevel starts CreateEnemy.
        ResetEnemyCreateTarget();
    }

    /// <summary>
    /// Adds 2^bigLv − 1 kills per enemy (1, 3, 7, 15, 31), the total that levelProgress measures
    /// against; other values add nothing.
    /// </summary>
    public void AddEnemyTotalCount(int p_bigLv)
    {
        switch (p_bigLv)
        {
            case 1: level_enemy_count_total++; break;
            case 2: level_enemy_count_total += 3; break;
            case 3: level_enemy_count_total += 7; break;
            case 4: level_enemy_count_total += 15; break;
            case 5: level_enemy_count_total += 31; break;
        }
    }



    IEnumerator CreateEnemy()
    {
        _createEnemying = true;
        // The final wave starts after a 2 second pause and spaces spawns 0.1 to 0.2 seconds apart,
        // against 0.1 to 1 second in earlier waves.
        if (_enemyCreateTargetIndex == _enemy_init_pool.Count)
        {
            yield return new WaitForSeconds(2f);
        }
        while (_enemyCreateIndex < _enemyCreateTargetIndex)
        {
            if (_enemyCreateTargetIndex == _enemy_init_pool.Count)
            {
                yield return new WaitForSeconds(Random.Range(0.1f, 0.2f));
            }
            else
            {
                yield return new WaitForSeconds(Random.Range(0.1f, 1f));
            }
            // While leveling is false the index does not advance, so the loop keeps waiting and
            // spawning resumes after Revive.
            if (leveling == false) continue;
            // Each enemy heads toward the player's position at the moment it spawns.
            EnemyManager.Instance.Create(
                _enemy_init_pool[_enemyCreateIndex].type,
                _enemy_init_pool[_enemyCreateIndex].pos,
                _enemy_init_pool[_enemyCreateIndex].bigLv,
                _enemy_init_pool[_enemyCreateIndex].hp,
                Vector3.Normalize(PlayerManager.Instance.player.transform.position - _enemy_init_pool[_enemyCreateIndex].pos));
            _enemyCreateIndex++;
            if (_enemyCreateIndex >= _enemyCreateTargetIndex)
            {
                // Clearing the flag lets CheckAllEnemyDeath start the next wave once these enemies
                // are gone.
                _createEnemying = false;
            }
        }
    }
}
