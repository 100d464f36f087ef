/*
 * Boots the game on a fresh save and checks the start-up path: the loading screen shows a
 * percentage, and the main menu then has its managers, the player's weapon, box colliders on the
 * four borders, level 1, no gold and the login reward view open.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BootTests
{
    [Fact]
    public void LoadingLeadsToTheMainMenuWhichShowsTheSave()
    {
        string save = Game.NewSave();
        Game.Reset(save);
        HostProgram.Boot();
        Game.Wait(0.6f);
        Assert.Contains("%", HostProgram.Show());
        Game.Boot(save);
        foreach (string border in new[] { "borderUp", "borderDown", "borderLeft", "borderRight" })
            Assert.NotNull(HostProgram.Find(border).GetComponent<BoxCollider2D>());
        Assert.NotNull(LevelManager.Instance);
        Assert.NotNull(EnemyManager.Instance);
        Assert.NotNull(PropManager.Instance);
        Assert.NotNull(PlayerManager.Instance.player.GetComponentInChildren<WuQi001>());
        View_main main = UIMananger.Instance.view_main.GetComponent<View_main>();
        Assert.Equal("1", main.text_level_current.text);
        Assert.Equal("0", main.text_gold_count.text);
        Assert.True(UIMananger.Instance.view_loginReward.activeSelf);

        // The gold count is kept as a string; once 1234567 is saved and the game boots again, the
        // main view must show it abbreviated as 1.2M.
        GameDataManager.Instance.gameData.GOLD_COUNT = "1234567";
        GameDataManager.Instance.Save();
        Game.Boot(save);
        Assert.Equal("1.2M", UIMananger.Instance.view_main.GetComponent<View_main>().text_gold_count.text);
    }
}
