/*
 * Checks that the config tables load, and load again over themselves, with the rows the game
 * relies on. It also checks that GameDataManager saves its game data so that a new manager, built
 * after a reset on the same save, reads every kind of field back: a gold string, counters, a list
 * of weapon entries with int arrays, a DateTime and a float.
 */
using System;
using LFramework;
using UnityEngine;
using Xunit;

public class ConfigAndSaveTests
{
    [Fact]
    public void ConfigTablesLoadAndReload()
    {
        Game.Reset();
        // The second load runs over tables that are already filled, and the checks below read its
        // result.
        ConfigLoadManager.LoadLocalConfig();
        ConfigLoadManager.LoadLocalConfig();
        LevelConfig level = ConfigLoadManager.levelConfig.GetData(1);
        Assert.Equal(1, level.id);
        Assert.True(level.Number >= 1);
        Assert.NotEmpty(level.foeid);
        Assert.Contains("{0}", ConfigLoadManager.stringConfig.GetData(59).english_text);
        Assert.Equal(10, ConfigLoadManager.limitConfigM.dict.Count);
    }

    [Fact]
    public void SavedDataIsReadBackAndSaveRaisesEvents()
    {
        string save = Game.NewSave();
        Game.Reset(save);
        GameDataManager first = new GameObject("data").AddComponent<GameDataManager>();
        Assert.Equal(1, first.gameData.UNLOCK_LEVEL_COUNT);
        Assert.Single(first.gameData.FUWUQI_POOL);
        int raised = 0;
        // Counts raises so that the check after Save can require exactly one gold event.
        first.event_gold_count.AddListener(() => raised++, false);
        first.gameData.GOLD_COUNT = "1234567";
        first.gameData.UNLOCK_LEVEL_COUNT = 7;
        first.gameData.FUWUQI_POOL.Add(new FuWuQiProperty(3, new int[] { 0, 2 }));
        DateTime lottery = new DateTime(2026, 3, 4, 5, 6, 7);
        first.gameData.LOTTERY_TIME_FREE = lottery;
        first.gameData.MONEY_COUNT = 1.25f;
        first.Save();
        Assert.Equal(1, raised);

        Game.Reset(save);
        GameDataManager second = new GameObject("data").AddComponent<GameDataManager>();
        Assert.Equal("1234567", second.gameData.GOLD_COUNT);
        Assert.Equal(7, second.gameData.UNLOCK_LEVEL_COUNT);
        // Entry 1 is the one added above, since a new save starts with a single entry.
        Assert.Equal(new[] { 0, 2 }, second.gameData.FUWUQI_POOL[1].hasProperty);
        Assert.Equal(3, second.gameData.FUWUQI_POOL[1].PROPERTY_TYPE);
        Assert.Equal(lottery, second.gameData.LOTTERY_TIME_FREE);
        Assert.Equal(1.25f, second.gameData.MONEY_COUNT);
    }
}
