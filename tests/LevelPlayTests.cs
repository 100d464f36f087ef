/*
 * Drives the running game with taps and timed waits to check level play: levels won and paid, a
 * level-3 Enemy05 and its pieces, side weapons hitting an enemy, coins flying to the level's gold
 * and a prop's timed attack boost. Each test boots a fresh game and reads the managers'
 * singletons. EnterLevel1 is the shared path from a new player to a running first level, WaitFor
 * polls a condition in half-second waits, and Active lists the live enemies of one type.
 */
using System.Linq;
using BigNumber;
using UnityEngine;
using Xunit;

/// <summary>Playing a level: waves, kills and splits, side-weapon hits, coins, props, the win.</summary>
public class LevelPlayTests
{
    /// <summary>Boots a new player, closes the login reward and enters level 1 past its tutorial page.</summary>
    static void EnterLevel1()
    {
        Game.Boot();
        Game.Tap("bt_close");
        Game.Tap("startObj");
        Game.Wait(1);
        Game.Tap("TeachButton");
    }

    static bool WaitFor(System.Func<bool> p_done, float p_seconds)
    {
        // Checks once more after the loop, so a condition met on the last wait still counts; 300
        // seconds means at most 600 waits.
        for (float t = 0; t < p_seconds && !p_done(); t += 0.5f) Game.Wait(0.5f);
        return p_done();
    }

    static Enemy[] Active(EnemyType p_type)
    {
        // GetComponentsInChildren skips inactive objects by default, so killed enemies drop out of
        // the list.
        return EnemyManager.Instance.GetComponentsInChildren<Enemy>().Where(e => e.type == p_type).ToArray();
    }

    [Fact]
    public void LevelsAreWonAndTheirGoldCredited()
    {
        EnterLevel1();
        GameDataManager data = GameDataManager.Instance;
        for (int level = 1; level <= 2; level++)
        {
            Assert.True(WaitFor(() => UIMananger.Instance.view_over.activeSelf, 300), "level " + level + " not won");
            Assert.Equal(SettleType.Win, LevelManager.Instance.levelSettle);
            Assert.Equal(LevelManager.Instance.level_enemy_count_total, LevelManager.Instance.enemy_count_death);
            BigInteger earned = LevelManager.Instance.get_gold_count;
            Assert.True(earned > 0);
            Assert.Equal(earned.ToString(), UIMananger.Instance.view_over.GetComponent<View_over>().text_gold.text);
            // Saved gold is read before the claim, so 500 saved plus 120 earned must read 620
            // afterwards.
            BigInteger before = new BigInteger(data.gameData.GOLD_COUNT);
            Game.Wait(2);
            Game.Tap("bt_get");
            Game.Wait(0.5f);
            if (UIMananger.Instance.view_teach.activeSelf) Game.Tap("TeachButton");   // level 3's menu page pauses the game
            Game.Wait(3);   // the coins fly to the menu's gold pool
            Assert.True(UIMananger.Instance.view_main.activeSelf);
            Assert.Equal((before + earned).ToString(), data.gameData.GOLD_COUNT);
            Assert.Equal(level + 1, data.gameData.UNLOCK_LEVEL_COUNT);
            Assert.Equal((level + 1).ToString(), UIMananger.Instance.view_main.GetComponent<View_main>().text_level_current.text);
            // After level 2 the loop stops at the menu instead of starting another level.
            if (level == 2) break;
            Game.Tap("startObj");
            Game.Wait(1);
            Game.Tap("TeachButton");
        }
    }

    [Fact]
    public void ABigLv3EnemyCountsSevenKillsThroughItsPieces()
    {
        EnterLevel1();
        int deaths = LevelManager.Instance.enemy_count_death, active = EnemyManager.Instance.activeEnemyCount;
        EnemyManager.Instance.Create(EnemyType.Enemy05, new Vector3(-6, 10, 0), 3, 40, Vector3.down);
        Assert.Equal(active + 1, EnemyManager.Instance.activeEnemyCount);
        // Each outer pass re-reads Active, so pieces spawned by earlier kills are hurt in the next
        // pass; the loop ends when no Enemy05 is left, and seven kills in all bring the active
        // count back to where it started.
        int kills = 0;
        // All within one frame, so nothing else dies meanwhile.
        for (Enemy[] alive = Active(EnemyType.Enemy05); alive.Length > 0; alive = Active(EnemyType.Enemy05))
            foreach (Enemy e in alive) { e.Hurt(1000); kills++; Assert.True(e.hp <= 0 && !e.gameObject.activeSelf); }
        Assert.Equal(7, kills);
        Assert.Equal(deaths + 7, LevelManager.Instance.enemy_count_death);
        Assert.Equal(active, EnemyManager.Instance.activeEnemyCount);
    }

    [Theory]
    [InlineData(WuQiType.WuQI02)]   // a bullet whose collider is a "PlayerBullet"
    [InlineData(WuQiType.WuQI04)]   // the laser's "WuQiBullet" trigger
    public void ASideWeaponHitHurtsAnEnemyByTheWeaponsAttack(WuQiType p_type)
    {
        Game.Boot();
        FuWuQiProperty weapon = GameDataManager.Instance.gameData.FUWUQI_POOL[0];
        // Entry 0 of the new save becomes p_type at attack level 2, and RefreshWuQi rebuilds the
        // ship's weapon before the level starts.
        weapon.PROPERTY_TYPE = (int)p_type;
        weapon.PROPERTY_ATK_LV = 2;
        PlayerManager.Instance.RefreshWuQi();
        Game.Tap("bt_close");
        Game.Tap("startObj");
        Game.Wait(1);
        Game.Tap("TeachButton");
        // Still, on the line both weapons fire along (up from the ship), out of the aura's reach.
        Vector3 ship = PlayerManager.Instance.player.transform.position;
        Enemy enemy = EnemyManager.Instance.Create(EnemyType.Enemy05, ship + new Vector3(0, 8, 0), 1, 1000, Vector3.zero);
        Assert.True(WaitFor(() => enemy.hp < 1000, 10));
        BigInteger atk = new BigInteger(PlayerManager.Instance.GetConfigWuQi(p_type, 2).atk);
        // Exactly one hit of the level-2 attack is expected, so an atk of 30 would leave 970.
        Assert.Equal(new BigInteger(1000) - atk, enemy.hp);
    }

    [Fact]
    public void CoinsReachingTheGameViewPoolRaiseTheLevelsGold()
    {
        Game.Boot();
        BigInteger before = LevelManager.Instance.get_gold_count;
        // Gold is credited when the coins arrive at the pool, not when they are created.
        GoldAnimation.Instance.CreateGold(new Vector3(-5, -8, 0), 3, 30);
        Assert.Equal(before, LevelManager.Instance.get_gold_count);
        Game.Wait(3);
        Assert.Equal(before + 30, LevelManager.Instance.get_gold_count);
    }

    [Fact]
    public void APickedUpPropIsHeldByPropManagerForItsTime()
    {
        EnterLevel1();
        BigInteger atk = LevelManager.Instance.player_atk;
        PropManager.Instance.Create(PropType.HuoLi_QiangHua, PlayerManager.Instance.player.transform.position);
        Game.Wait(0.1f);
        Assert.True(PropManager.Instance.ContainProp(PropType.HuoLi_QiangHua));
        Assert.Equal(atk * 2, LevelManager.Instance.player_atk);
        // The prop is still held at 9.6 seconds and gone at 10.1, with the attack back to its
        // earlier value.
        Game.Wait(9.5f);
        Assert.True(PropManager.Instance.ContainProp(PropType.HuoLi_QiangHua));
        Game.Wait(0.5f);
        Assert.False(PropManager.Instance.ContainProp(PropType.HuoLi_QiangHua));
        Assert.Equal(atk, LevelManager.Instance.player_atk);
    }
}
