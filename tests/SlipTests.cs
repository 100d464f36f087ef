using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The slips of src that gave wrong results in their jobs, each through the job that shows it.</summary>
public class SlipTests
{
    /// <summary>A shot that only counts its shots (for the weapon stop).</summary>
    public class CountShot : UbhBaseShot
    {
        public static int shots;
        public override void Shot() { shots++; }
    }

    static GameObject Ship { get { return PlayerManager.Instance.player.gameObject; } }

    /// <summary>From the main menu into level 1, its tutorial page already seen.</summary>
    static void StartLevel1()
    {
        GameDataManager.Instance.gameData.teach[1] = 1;
        Game.Tap("bt_close");
        Game.Tap("startObj");
    }

    static Enemy Enemy(Vector3 p_pos, Vector3 p_dir)
    {
        return EnemyManager.Instance.Create(EnemyType.Enemy01, p_pos, 1, 1000000, p_dir);
    }

    static long Hp(Enemy p_enemy) { return long.Parse(p_enemy.hp.ToString()); }

    static int ActiveProps(string p_name)
    {
        return PropManager.Instance.GetComponentsInChildren<Prop>().Count(p => p.name == p_name);
    }

    /// <summary>The ship's side weapon replaced by one built of the given class, as PlayerManager.CreateWuQi places it.</summary>
    static T Arm<T>(int p_controllers) where T : Weapon
    {
        GameObject prefab = Scenes.BuildWeapon("Test" + typeof(T).Name, typeof(T), typeof(CountShot), new float[p_controllers],
            Resources.Load("WuQi/WuQi001Bullet") as GameObject);
        GameObject go = Object.Instantiate(prefab) as GameObject;
        go.transform.parent = Ship.transform.Find("WuQi");
        Object.Destroy(PlayerManager.Instance.wuQi.gameObject);
        PlayerManager.Instance.wuQi = go.GetComponent<T>();
        return go.GetComponent<T>();
    }

    [Fact]
    public void PickedUpPropShowsItsBarAndPropsArePooledOnce()
    {
        Game.Boot();
        StartLevel1();
        // Types that level 1's enemies never drop, so only these two props use their pools.
        PropManager.Instance.Create(PropType.DongLiSuoJian, Ship.transform.position);
        PropManager.Instance.Create(PropType.EnemySpeed_XueRuo, new Vector3(0, 6, 0));
        Game.Wait(1f);
        Assert.True(PropManager.Instance.ContainProp(PropType.DongLiSuoJian));
        BuffTimer bar = View_buffTimer.Instance.buffBar[(int)PropType.DongLiSuoJian];
        Assert.True(bar.gameObject.activeInHierarchy);
        Assert.Same(View_buffTimer.Instance.pos[0], bar.transform.parent);
        Assert.InRange(bar.GetComponent<UnityEngine.UI.Image>().fillAmount, 0.85f, 0.95f);   // drains over 10 s

        // The picked-up prop is pooled; the level's end clears the other one; their 10 s timers run out.
        LevelManager.Instance.ExitLevel(false, true);
        Game.Wait(10f);
        foreach (PropType type in new[] { PropType.DongLiSuoJian, PropType.DongLiSuoJian, PropType.EnemySpeed_XueRuo, PropType.EnemySpeed_XueRuo })
            PropManager.Instance.Create(type, new Vector3(0, 6, 0));
        Assert.Equal(2, ActiveProps("Prop006"));
        Assert.Equal(2, ActiveProps("Prop003"));

        // Cleared while its blink shows it at scale zero, a prop comes back from the pool visible.
        Game.Wait(10.05f);
        PropManager.Instance.ClearAllProp();
        PropManager.Instance.Create(PropType.EnemySpeed_XueRuo, new Vector3(0, 6, 0));
        Assert.Equal(Vector3.one, PropManager.Instance.GetComponentInChildren<Prop>().transform.Find("aniP").localScale);
    }

    [Fact]
    public void BoostHalvesTheAuraInterval()
    {
        Game.Boot();
        Object.Destroy(PlayerManager.Instance.wuQi.gameObject);   // only the aura hurts
        PlayerManager.Instance.wuQi = null;
        StartLevel1();
        Enemy enemy = Enemy(Ship.transform.position, Vector3.zero);
        Game.Wait(3f);
        long plain = 1000000 - Hp(enemy);
        PropManager.Instance.Create(PropType.ShotSpeed_FanBei, Ship.transform.position);
        Game.Wait(0.6f);
        long before = Hp(enemy);
        Game.Wait(3f);
        Assert.True(plain > 0);
        Assert.InRange(before - Hp(enemy), 2 * plain - 10, 2 * plain + 10);   // 10 a hit
    }

    [Fact]
    public void Core5SlowsEnemies()
    {
        Game.Boot();
        GameDataManager.Instance.gameData.HEXIN_ID = 5;
        Enemy enemy = Enemy(new Vector3(-3, 5, 0), Vector3.right);
        Game.Wait(1f);
        // 1.5 units a second, times 0.7 under core 5
        Assert.InRange(enemy.transform.position.x + 3, 1.0f, 1.1f);
    }

    [Fact]
    public void Weapon004AtStrength24SweepsWidth08Every3s()
    {
        Game.Boot();
        GameDataManager.Instance.gameData.FUWUQI_POOL[0].PROPERTY_STRENGTH_LV = 24;
        Weapon004 laser = Arm<Weapon004>(0);
        StartLevel1();
        int frames = 0;
        while (laser.jiGuang.transform.localScale.x <= 0 && frames++ < 600) HostProgram.Frames(1);
        Assert.InRange(frames * HostProgram.FRAME, 2.9f, 3.1f);
        Assert.Equal(0.8f, laser.jiGuang.transform.localScale.x, 3);
    }

    [Fact]
    public void QuadCycleStopsAllFourControllersWhenTheLevelEnds()
    {
        Game.Boot();
        Arm<QuadCycleWeapon>(4);
        StartLevel1();
        Game.Wait(4.7f);   // 01, 03, 02 and 04 have started, 04's burst runs on
        LevelManager.Instance.ExitLevel(false, true);
        CountShot.shots = 0;
        Game.Wait(2f);
        Assert.Equal(0, CountShot.shots);
    }

    [Fact]
    public void WuQi001ActivatedAgainRunsOneFiringLoop()
    {
        Game.Boot();
        Arm<WuQi001>(4);
        StartLevel1();
        Game.Wait(1f);
        PlayerManager.Instance.SetShot_wuQi(true);
        CountShot.shots = 0;
        Game.Wait(6f);
        Assert.Equal(20, CountShot.shots);   // one cycle: four controllers, five shots each
    }

    [Fact]
    public void EnemyLeavingTheBlackHoleIsReleased()
    {
        Game.Boot();
        Enemy enemy = Enemy(new Vector3(0, 5, 0), Vector3.zero);
        GameObject hole = new GameObject("hole");
        hole.transform.position = new Vector3(0, 5, 0);
        hole.AddComponent<CircleCollider2D>().isTrigger = true;
        hole.AddComponent<WuQiBullet006>();
        Game.Wait(0.1f);
        Assert.Same(hole.transform, enemy.blackHole);
        hole.transform.position = new Vector3(4, 8, 0);
        Game.Wait(0.1f);
        Assert.Null(enemy.blackHole);
    }

    [Fact]
    public void LevelWithFewerEnemiesThanBatchesSpawnsAndEnds()
    {
        Game.Boot();
        StartLevel1();
        LevelManager.Instance.ExitLevel(false, true);
        LFramework.ConfigLoadManager.levelConfig.GetData(1).Number = 50;
        Game.Tap("startObj");
        Game.Wait(4f);
        Assert.True(EnemyManager.Instance.activeEnemyCount > 0);
        while (EnemyManager.Instance.activeEnemyCount > 0)
            foreach (Enemy e in EnemyManager.Instance.GetComponentsInChildren<Enemy>()) e.Hurt(1000000000);
        Game.Wait(3.5f);
        Assert.True(UIMananger.Instance.view_over.activeSelf);
        Assert.Equal(2, GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT);
    }

    [Fact]
    public void WavesAdvanceOnTheLevelsOwnCheckAfterALevelWasLeft()
    {
        Game.Boot();
        StartLevel1();
        LevelManager.Instance.ExitLevel(false, true);
        Game.Tap("startObj");
        Game.Wait(8f);   // the first wave is out
        EnemyManager.Instance.ClearAllEnemy();   // gone without a kill: only LevelManager's loop sees it
        Game.Wait(3f);
        Assert.True(EnemyManager.Instance.activeEnemyCount > 0);
    }

    [Fact]
    public void UpgradeButtonsShowTheirOwnCaps()
    {
        Game.Boot();
        GameData data = GameDataManager.Instance.gameData;
        int cap = LFramework.ConfigLoadManager.playerConfig.dict.Count;
        data.GOLD_COUNT = "0";
        data.PLAYER_ATK_LV = cap;
        data.FUWUQI_POOL[0] = new FuWuQiProperty(0, new[] { 0, 2 }) { PROPERTY_ATK_LV = 40 };
        Game.Tap("bt_close");
        View_main main = UIMananger.Instance.view_main.GetComponent<View_main>();
        Game.Tap("bt_plane");
        // Short gold at the cap still shows the max button, and it buys nothing.
        Assert.Equal("Button_max", Shown(main.bt_atk_up));
        Assert.Equal("Button_free", Shown(main.bt_shot_up));
        Game.Tap("Button_max");
        Assert.Equal(cap, data.PLAYER_ATK_LV);
        Assert.Equal("0", data.GOLD_COUNT);
        data.GOLD_COUNT = "100000000";
        Game.Tap("bt_wuQi");
        Assert.Equal("Button_max", Shown(main.bt_property_up[0]));
        Assert.Equal("Button_price", Shown(main.bt_property_up[1]));
    }

    static string Shown(Button_upgrade p_button)
    {
        foreach (Transform child in p_button.transform)
            if (child.gameObject.activeSelf) return child.name;
        return null;
    }
}
