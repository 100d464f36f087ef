using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Being hit in a level, the revive offer paid by a rewarded video, failing, and leaving by the pause.</summary>
public class LoseReviveLeaveTests
{
    static GameData Data { get { return GameDataManager.Instance.gameData; } }
    static UIMananger UI { get { return UIMananger.Instance; } }

    /// <summary>Boots on the save and starts the given level from the main menu (its tutorial page already seen).</summary>
    static void StartLevel(string p_save, int p_level)
    {
        Game.Boot(p_save);
        Data.UNLOCK_LEVEL_COUNT = p_level;
        Data.teach[2] = 1;
        Game.Tap("bt_close");
        Game.Tap("startObj");
        Game.Wait(0.5f);
        Assert.True(LevelManager.Instance.leveling);
    }

    /// <summary>An enemy spawned on the ship, too strong for the aura to kill first.</summary>
    static void EnemyOnShip()
    {
        EnemyManager.Instance.Create(EnemyType.Enemy01, PlayerManager.Instance.player.transform.position, 1,
            new BigNumber.BigInteger(1000000000), Vector3.zero);
        Game.Wait(0.1f);
    }

    /// <summary>Hit on levels 1-3: the ship is marked dead, 2 s later the revive hint, then the offer.</summary>
    static void HitToOffer()
    {
        EnemyOnShip();
        Assert.False(LevelManager.Instance.leveling);
        Assert.True(PlayerManager.Instance.player.sanJiao_death.activeSelf);
        Game.Wait(2.3f);                                              // the hint pauses 0.2 s after it shows
        Assert.True(UI.view_teach.activeSelf);
        Assert.True(UI.view_teach.GetComponent<View_teach>().teachs[2].activeSelf);
        Game.Tap("TeachButton");
        Assert.True(UI.view_revive.activeSelf);
    }

    [Fact]
    public void AHitOpensTheReviveOfferWhichCountsDownWithTheGamePaused()
    {
        StartLevel(Game.NewSave(), 1);
        EnemyOnShip();
        Assert.True(LevelManager.Instance.leveling);                 // level 1 never hurts

        StartLevel(Game.NewSave(), 2);
        HitToOffer();
        Assert.Equal(0f, Time.timeScale);
        Text time = UI.view_revive.GetComponent<View_revive>().text_time;
        Assert.Equal("5", time.text);
        Game.Wait(2.05f);
        Assert.Equal("3", time.text);

        StartLevel(Game.NewSave(), 4);
        EnemyOnShip();
        Game.Wait(2.1f);
        Assert.False(UI.view_teach.activeSelf);                       // from level 4 on, the offer at once
        Assert.True(UI.view_revive.activeSelf);
    }

    [Fact]
    public void AWatchedVideoRevivesWithTheShieldAndRevivesAreLimited()
    {
        StartLevel(Game.NewSave(), 2);
        HitToOffer();
        Game.Tap("bt_revive");                                        // the activity reports the video on the next poll
        Game.Wait(0.1f);
        Assert.False(UI.view_revive.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(LevelManager.Instance.leveling);
        Assert.Equal(1, LevelManager.Instance.reviveTimes);
        GameObject shield = PlayerManager.Instance.player.wuAnimation;
        Assert.True(shield.activeSelf);
        EnemyOnShip();
        Assert.True(LevelManager.Instance.leveling);                 // the shield takes the hit
        Game.Wait(5f);
        Assert.False(shield.activeSelf);

        Data.HEXIN_ID = 4;                                            // core 4 grants a second revive
        EnemyManager.Instance.ClearAllEnemy();
        EnemyOnShip();
        Game.Wait(2.3f);
        Assert.True(UI.view_teach.activeSelf);
        Game.Tap("TeachButton");
        Game.Tap("bt_revive");
        Game.Wait(5.2f);
        Assert.Equal(2, LevelManager.Instance.reviveTimes);

        EnemyManager.Instance.ClearAllEnemy();
        EnemyOnShip();                                                // revives used up: the level fails
        Game.Wait(2.5f);
        Assert.False(UI.view_teach.activeSelf);
        Assert.True(UI.view_over.activeSelf);
        Assert.Equal(SettleType.Fail, LevelManager.Instance.levelSettle);
    }

    [Fact]
    public void ADeclinedReviveFailsTheLevelAndSaves()
    {
        string save = Game.NewSave();
        StartLevel(save, 4);
        LevelManager.Instance.AddBox();
        EnemyOnShip();
        Game.Wait(2.1f);
        Assert.Null(HostProgram.Find("back_btn"));         // the back button shows after 1 s
        Game.Wait(1.1f);
        Game.Tap("back_btn");
        Assert.False(UI.view_revive.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Game.Wait(2.5f);
        Assert.True(UI.view_over.activeSelf);
        Assert.False(UI.view_game.activeSelf);
        string fail = string.Format(God.Instance.GetString(59), 100 - LevelManager.Instance.levelProgress);
        Assert.Equal(fail, UI.view_over.GetComponent<View_over>().text_level_fail.text);

        Game.Boot(save);
        Assert.Equal(4, Data.UNLOCK_LEVEL_COUNT);
        Assert.Equal(1, Data.BOX_COUNT);
    }

    [Fact]
    public void HomeFromThePauseLeavesTheLevelWithoutAResult()
    {
        string save = Game.NewSave();
        StartLevel(save, 2);
        Data.GOLD_COUNT = "500";
        GameDataManager.Instance.Save();
        LevelManager.Instance.AddGold(40);
        LevelManager.Instance.AddBox();
        Game.Tap("bt_set");
        Assert.True(UI.view_set.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Game.Tap("view_set");                                         // tapping the panel resumes
        Assert.False(UI.view_set.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        Game.Tap("bt_set");
        Game.Tap("home");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(LevelManager.Instance.leveling);
        Assert.True(UI.view_main.activeSelf);
        Assert.False(UI.view_game.activeSelf);
        Assert.False(UI.view_over.activeSelf);
        Assert.Equal(0, EnemyManager.Instance.activeEnemyCount);
        Game.Wait(3f);
        Assert.False(UI.view_over.activeSelf);
        Assert.Equal("2", UI.view_main.GetComponent<View_main>().text_level_current.text);

        Game.Boot(save);
        Assert.Equal(2, Data.UNLOCK_LEVEL_COUNT);
        Assert.Equal("500", Data.GOLD_COUNT);
        Assert.Equal(0, Data.BOX_COUNT);
    }
}
