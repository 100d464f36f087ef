/*
 * Checks the main menu's reward features end to end: idle income, login rewards over several days,
 * the lottery wheel, the money activity and its next stage, sharing, rating, sound and shake
 * settings, and tutorials. BootWith makes a new save with today's login reward already taken,
 * applies a test's setup, saves and boots again, so each test starts in the menu with its setup
 * loaded. Expected amounts come from Day, which reads the gold config row for the selected
 * weapon's earnings level. Printed captures console output to check which ad, share or store calls
 * were made.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using LFramework;
using UnityEngine;
using Xunit;

/// <summary>The main menu's rewards, activities, settings and tutorials, tapped as a player does.</summary>
public class RewardsTests
{
    static GameData Data { get { return GameDataManager.Instance.gameData; } }
    static UIMananger UI { get { return UIMananger.Instance; } }
    static View_main Main { get { return UI.view_main.GetComponent<View_main>(); } }
    /// <summary>
    /// GOLD_COUNT is a decimal string, and the amounts in these tests fit a long.
    /// </summary>
    static long Gold() { return long.Parse(Data.GOLD_COUNT); }

    /// <summary>A day's income of the selected weapon's earnings level (the login and lottery amounts are parts of it).</summary>
    static long Day() { return ConfigLoadManager.goldConfig.GetData(Data.FUWUQI_POOL[Data.FUWUQI_ID].PROPERTY_EARNINGS_LV).glod_gain * 1440L; }

    /// <summary>Boots a new player, lets setup change the save (today's login reward taken), and boots again on it.</summary>
    static string BootWith(Action<GameData> p_setup)
    {
        string save = Game.NewSave();
        Game.Boot(save);
        // Marking today's reward as taken keeps the login view closed on the second boot.
        Data.DAY_GETED = true;
        Data.TIME_DAY_LOGIN = DateTime.Now;
        p_setup(Data);
        GameDataManager.Instance.Save();
        Game.Boot(save);
        return save;
    }

    /// <summary>What the program prints (the activity stand-in's calls) while doing p_action.</summary>
    static string Printed(Action p_action)
    {
        TextWriter old = Console.Out;
        StringWriter sw = new StringWriter();
        Console.SetOut(sw);
        // Console.Out is put back in finally, so a failing action does not leave later output
        // captured.
        try { p_action(); } finally { Console.SetOut(old); }
        return sw.ToString();
    }

    [Fact]
    public void IncomeIsCollectedOnceOrThreefoldByAd()
    {
        BootWith(d => d.TIME_GET_GOLD_LAST = DateTime.Now.AddHours(-2));
        // Day / 1440 / 6 is the gain per 10-second tick; with a gain of 6 that is 1 per tick and
        // 720 in all.
        long income = Day() / 1440 / 6 * 720;   // two hours of 10-second ticks
        Assert.Equal(God.Instance.BigIntToString(income), Main.riChangShouYi_gold.text);
        Game.Tap("riChangShouYi");
        Assert.True(Main.view_MeiRiShouYi.activeSelf);
        Game.Tap("bt_shouYi_get");
        Game.Wait(3);
        Assert.Equal(income, Gold());
        Assert.True((DateTime.Now - Data.TIME_GET_GOLD_LAST).TotalMinutes < 1);
        // Collecting restarts the last-collect time, so the amount shown drops to zero.
        Assert.Equal("0", Main.riChangShouYi_gold.text);

        Data.TIME_GET_GOLD_LAST = DateTime.Now.AddHours(-2);
        Game.Tap("riChangShouYi");
        Assert.Contains("showRewardVideoAd", Printed(() => Game.Tap("bt_shouYi_get_double")));
        Game.Wait(3);
        // The ad pays three times the income on top of the first collection: 720 + 3 × 720 = 2880
        // for a gain of 6.
        Assert.Equal(income * 4, Gold());
    }

    [Fact]
    public void LoginRewardPaysDayOneAndOnLaterDaysDayThreeABox()
    {
        string save = Game.NewSave();
        Game.Boot(save);
        Assert.True(UI.view_loginReward.activeSelf);
        Game.Tap("bt_get");
        // Day one pays half a day's income.
        Assert.Equal(Day() / 2, Gold());
        Assert.True(Data.DAY_GETED);
        Game.Boot(save);
        Assert.False(UI.view_loginReward.activeSelf);   // claimed today

        for (int day = 2; day <= 3; day++)
        {
            // Moving the last login back a day, then saving and booting, makes the game see a new
            // day, so DAY_LOGIN rises and the view opens again.
            Data.TIME_DAY_LOGIN = Data.TIME_DAY_LOGIN.AddDays(-1);
            GameDataManager.Instance.Save();
            Game.Boot(save);
            Assert.True(UI.view_loginReward.activeSelf);
            Assert.Equal(day, Data.DAY_LOGIN);
            Game.Tap("bt_get");
        }
        // Days two and three add one day's income between them plus one box, whose view is left
        // open.
        Assert.Equal(Day() / 2 + Day(), Gold());
        Assert.Equal(1, Data.BOX_COUNT);
        Assert.True(UI.view_geWuQi.activeSelf);
    }

    /// <summary>The wheel paid one of its four slots since (gold, boxes).</summary>
    static void AssertWheelPaid(long p_gold, int p_box)
    {
        long gold = Gold() - p_gold;
        int box = Data.BOX_COUNT - p_box;
        // A slot pays either a third or a half of a day's gold and no box, or no gold and one or
        // two boxes; with 8640 a day, the gold-only slots pay 2880 or 4320.
        Assert.True(gold == Day() / 3 || gold == Day() / 2 ? box == 0 : gold == 0 && (box == 1 || box == 2), gold + " gold, " + box + " boxes");
    }

    [Fact]
    public void LotteryTimerSpinEverySixHoursAndAdSpins()
    {
        // Level 6 is unlocked and the free spin was last used seven hours ago, past its six-hour
        // wait.
        BootWith(d => { d.UNLOCK_LEVEL_COUNT = 6; d.LOTTERY_TIME_FREE = DateTime.Now.AddHours(-7); });
        Game.Tap("bt_lottery");
        Assert.True(UI.view_lottery.activeSelf);
        Game.Tap("bt_lottery", 2);
        Game.Wait(7);
        AssertWheelPaid(0, 0);
        // The free spin restarts its timer from now.
        Assert.True((DateTime.Now - Data.LOTTERY_TIME_FREE).TotalMinutes < 1);

        long gold = Gold();
        int box = Data.BOX_COUNT;
        Game.Tap("view_geWuQi");
        Game.Tap("bt_lottery", 2);   // cooling down: refused
        Game.Wait(7);
        Assert.Equal(gold, Gold());
        Assert.Equal(box, Data.BOX_COUNT);
        Game.Tap("bt_lottery_free");
        Game.Wait(7);
        AssertWheelPaid(gold, box);
        // The ad spin is counted apart from the timed free one.
        Assert.Equal(1, Data.LOTTERY_TIMES_FREE_ADS);
    }

    [Fact]
    public void MoneyActivityViewAndItsEndMovingToTheNextStage()
    {
        BootWith(d => d.MONEY_COUNT = 1.5f);
        Assert.True(Main.bt_money.activeSelf);
        Game.Tap("bt_money");
        // A count of 1.5 shows with a dollar sign and two decimals.
        Assert.Equal("$1.50", UI.view_money.GetComponent<View_money>().text_money.text);
        Game.Tap("bt_close");
        Assert.False(UI.view_money.activeSelf);

        Data.ACTIVITE_ENDTIME_MONEY = DateTime.Now;   // the countdown ends
        Game.Wait(1.5f);
        Assert.Equal(1, Data.activiteType);
        Assert.Equal(0f, Data.MONEY_COUNT);
        // The next stage sets activiteType to 1, empties the cash and sets an end time about three
        // days on.
        Assert.True(Data.ACTIVITE_ENDTIME_MONEY > DateTime.Now.AddDays(2.9));
        Assert.True(Main.bt_money.activeSelf);
        Game.Tap("bt_money");
        Assert.Equal(Data.num_yamaxun, UI.view_yaMaXun.GetComponent<View_yamaxun>().text_cdKey.text);
    }

    [Fact]
    public void ShareWithTheCashIconPaysAfterTheAdElseSharesPlainly()
    {
        BootWith(d => { });
        Assert.True(Main.icon_share_money.activeSelf);
        Game.Tap("btShare");
        Assert.True(UI.view_share.activeSelf);
        Assert.Contains("shareScreenshot()", Printed(() => Game.Tap("btShare", 2)));
        Game.Wait(2.1f);
        Game.Tap("btGet");
        // The ad adds 0.33 once, compared to three decimals to allow for float rounding.
        Assert.Equal(0.33f, Data.MONEY_COUNT, 3);
        Assert.Equal(1, Data.SHARE_TIMES_MONEY);
        Assert.False(Main.icon_share_money.activeSelf);   // shared today

        Game.Tap("view_geWuQi");
        // Once shared today, the button shares at once without opening the view.
        Assert.Contains("shareScreenshot()", Printed(() => Game.Tap("btShare")));
        Assert.False(UI.view_share.activeSelf);
    }

    [Fact]
    public void RateUsAfterAWinWithCashOpensTheStoreAndPaysAfterTheAd()
    {
        // The result of a won level 3 that dropped cash: the count is 4 now, (4-1) % 3 == 0.
        BootWith(d => d.UNLOCK_LEVEL_COUNT = 4);
        // Setting the settlement by hand lets the over view open as a won level that dropped 0.2
        // cash.
        LevelManager.Instance.levelSettle = SettleType.Win;
        LevelManager.Instance.get_money_count = 0.2f;
        UI.view_main.SetActive(false);
        UI.view_over.SetActive(true);
        Game.Wait(2.5f);
        Game.Tap("bt_get");
        Assert.True(UI.view_rate.activeSelf);
        Assert.Contains("OpenURL https://", Printed(() => Game.Tap("btRate")));
        Assert.True(Data.rated);
        Game.Tap("btGet");
        Game.Wait(1);
        // The rate reward is paid only after btGet's ad, and the view then closes.
        Assert.Equal(0.99f, Data.MONEY_COUNT, 3);
        Assert.False(UI.view_rate.activeSelf);
    }

    static int Playing()
    {
        // Counts scene objects whose AudioSource is playing, including the music.
        return EngineHost.SceneObjects().Select(o => o.GetComponent<AudioSource>()).Count(s => s != null && s.isPlaying);
    }

    [Fact]
    public void SoundSwitchSilencesAudioManagerAndShakeIsSaved()
    {
        string save = BootWith(d => { });
        Assert.True(AudioManager.Instance._mSource.isPlaying);
        Game.Tap("bt_set");
        Game.Tap("sound");
        Game.Tap("shake");
        Game.Tap("view_set");
        Assert.Equal(1, Data.SWITCH_SHOT_SHAKE);
        Game.Wait(1.5f);   // the clicks' sounds end
        Game.Tap("bt_set");
        // With sound off, opening the settings starts nothing and the music stays stopped.
        Assert.Equal(0, Playing());

        Game.Boot(save);   // the switches are kept
        Assert.Equal(1, Data.SWITCH_SHOT_SHAKE);
        // Sound off is read back from the save, so the music stays stopped on boot.
        Assert.False(AudioManager.Instance._mSource.isPlaying);
        Game.Tap("bt_set");
        Assert.False(UI.view_set.GetComponent<View_set>().sound.isOn);
        Assert.Equal(0, Playing());
        Game.Tap("sound");
        Assert.True(AudioManager.Instance._mSource.isPlaying);
        Game.Tap("view_set");
        Game.Tap("bt_set");
        // Two sources play once sound is back on: the music and one started by the taps.
        Assert.Equal(2, Playing());
    }

    [Fact]
    public void TutorialsShowOnce()
    {
        string save = BootWith(d => { });
        View_teach teach = UI.view_teach.GetComponent<View_teach>();
        Game.Tap("startObj");
        Assert.True(teach.teachs[1].activeInHierarchy);
        Game.Wait(0.5f);
        Assert.Equal(0f, Time.timeScale);   // the page holds the level
        Game.Tap("TeachButton");
        Assert.Equal(1f, Time.timeScale);
        Game.Tap("bt_set");
        Game.Tap("home");
        Game.Tap("startObj");
        // Step 1's page shows once, and a second start skips it.
        Assert.False(UI.view_teach.activeSelf);
        Game.Tap("bt_set");
        Game.Tap("home");

        // A tap before the page's delayed pause leaves the level running.
        Data.teach[1] = 0;
        Game.Tap("startObj");
        Game.Tap("TeachButton");
        Game.Wait(0.5f);
        Assert.Equal(1f, Time.timeScale);
        Game.Tap("bt_set");
        Game.Tap("home");

        // The menu hint of level 6 (steps 4 and 5), kept in PlayerPrefs across starts.
        Data.UNLOCK_LEVEL_COUNT = 6;
        GameDataManager.Instance.Save();
        Game.Boot(save);
        // With six levels unlocked, the hint opens at boot and closes only after both steps are
        // tapped; the reboot shows that it stays closed.
        Assert.True(UI.view_teach_bt.activeSelf);
        Game.Tap("teach_bts4");
        Assert.True(UI.view_teach_bt.activeSelf);
        Game.Tap("teach_bts5");
        Assert.False(UI.view_teach_bt.activeSelf);
        Game.Boot(save);
        Assert.False(UI.view_teach_bt.activeSelf);
    }
}
