/*
 * Taps through the main menu's plane and weapon views to check progression: ship upgrades paid
 * with gold or by an ad, selecting, upgrading and selling weapon entries, opening boxes, equipping
 * cores and collecting core chips. Start edits a new save through GameData, saves it and closes
 * the login reward, so each test begins from its own state. Saved reads the JSON last written to
 * PlayerPrefs, so checks on it prove a change was stored and not only held in memory; the menu
 * texts are checked alongside it.
 */
using System;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The main menu's progression: ship upgrades, side weapons and cores, as a player taps them.</summary>
public class ProgressionTests
{
    static GameData Data { get { return GameDataManager.Instance.gameData; } }
    static View_main Main { get { return View_main.Instance; } }

    /// <summary>Boots a new player, gives the save the state set up by p_edit, and closes the login reward.</summary>
    static void Start(Action<GameData> p_edit)
    {
        Game.Boot();
        p_edit(Data);
        GameDataManager.Instance.Save();
        Game.Tap("bt_close");
    }

    /// <summary>
    /// Deserialises the gameData key with LitJson into a GameData that is separate from the one the
    /// manager holds.
    /// </summary>
    static GameData Saved() { return JsonMapper.ToObject<GameData>(PlayerPrefs.GetString("gameData")); }

    /// <summary>A tap on one of an upgrade's buttons (Button_free, Button_price).</summary>
    static void TapUpgrade(Button_upgrade p_bt, string p_button)
    {
        // Finds the child button by name under this row, since rows share the names Button_free
        // and Button_price, and clicks it through the event system host.
        EventSystemHost.Click(p_bt.transform.Find(p_button).gameObject);
        Game.Wait(0.1f);
    }

    static FuWuQiProperty Weapon(int[] p_properties, string p_sellPrice = "0")
    {
        // Every entry built here is of type WuQI01; p_properties become its hasProperty ids and
        // p_sellPrice is a decimal string.
        return new FuWuQiProperty((int)WuQiType.WuQI01, p_properties) { PROPERTY_SELL_PRICE = p_sellPrice };
    }

    /// <summary>
    /// A core shows when the object at its id is active.
    /// </summary>
    static bool Shows(HeXin p_heXin, int p_id) { return p_heXin.objs[p_id].activeSelf; }

    [Fact]
    public void ShipUpgradesSpendGoldAndRaiseTheLevels()
    {
        Start(d => d.GOLD_COUNT = "1000");
        Game.Tap("bt_plane");
        Assert.True(Main.viewPlane.activeSelf);
        Assert.Equal("Attack（Lv.1）", Main.text_atk_lv.text);
        TapUpgrade(Main.bt_atk_up, "Button_price");     // 50
        TapUpgrade(Main.bt_shot_up, "Button_price");    // 60
        // 1000 minus 50 for attack and 60 for fire rate leaves 890.
        Assert.Equal("890", Main.text_gold_count.text);
        Assert.Equal("Attack（Lv.2）", Main.text_atk_lv.text);
        Assert.Equal("Fire Rate（Lv.2）", Main.text_shot_lv.text);
        Assert.Equal(2, Saved().PLAYER_ATK_LV);
        Assert.Equal(2, Saved().PLAYER_SHOTSPEED_LV);
        Assert.Equal("890", Saved().GOLD_COUNT);
    }

    [Fact]
    public void ShortOfGoldTheFreeButtonsAdPaysForTheUpgrade()
    {
        // 30 is below the 50 that the first attack upgrade costs, so only the free button shows.
        Start(d => d.GOLD_COUNT = "30");
        Game.Tap("bt_plane");
        Transform bt = Main.bt_atk_up.transform;
        Assert.True(bt.Find("Button_free").gameObject.activeSelf);
        Assert.False(bt.Find("Button_price").gameObject.activeSelf);
        TapUpgrade(Main.bt_atk_up, "Button_free");
        Assert.Equal(2, Saved().PLAYER_ATK_LV);
        Assert.Equal("30", Saved().GOLD_COUNT);          // the ad granted the full price, the upgrade spent it
        Assert.Equal("Attack（Lv.2）", Main.text_atk_lv.text);
    }

    [Fact]
    public void TappingAWeaponCellSelectsItAndRebuildsTheSideWeapon()
    {
        // Entry 1 is added and listed as new, so its cell carries a new tag until it is selected.
        Start(d => { d.FUWUQI_POOL.Add(Weapon(new[] { 2, 0, 3 })); d.FUWUQI_NEW_POOL.Add(1); });
        Game.Tap("bt_wuQi");
        Assert.True(Main.viewFuWuQi.activeSelf);
        Assert.NotNull(HostProgram.Find("Cell 1"));
        Weapon before = PlayerManager.Instance.wuQi;
        Game.Tap("Cell 1");
        Assert.Equal(1, Saved().FUWUQI_ID);
        Assert.Empty(Saved().FUWUQI_NEW_POOL);
        Assert.False(HostProgram.Find("Cell 1").GetComponent<WuQiCellView>().newTag.activeSelf);
        // The new save has no side weapon built yet; selecting the cell builds one under the
        // ship's WuQi child.
        Assert.True(before == null);
        Assert.Same(PlayerManager.Instance.player.transform.Find("WuQi"), PlayerManager.Instance.wuQi.transform.parent);
        // One text row shows per property, so an entry with three properties shows the third row.
        Assert.True(Main.text_property_lv[2].gameObject.activeSelf);
        Assert.Equal("Gold Value(Lv.1)", Main.text_property_lv[0].text);
    }

    [Fact]
    public void APropertyRowUpgradesItsOwnPropertyAndRaisesTheSellPrice()
    {
        Start(d => { d.GOLD_COUNT = "500"; d.FUWUQI_POOL[0] = Weapon(new[] { 2, 0, 3 }, "100"); });
        Game.Tap("bt_wuQi");
        TapUpgrade(Main.bt_property_up[1], "Button_price");   // row 1 is attack: 80
        FuWuQiProperty w = Saved().FUWUQI_POOL[0];
        Assert.Equal(2, w.PROPERTY_ATK_LV);
        Assert.Equal(1, w.PROPERTY_COST_LV);
        // Paying 80 raises the sell price by half that amount, from 100 to 140, and leaves 500 -
        // 80 = 420 gold.
        Assert.Equal("140", w.PROPERTY_SELL_PRICE);
        Assert.Equal("420", Saved().GOLD_COUNT);
        Assert.Equal("140", Main.text_wuqi_price.text);
        Assert.Equal("Attack(Lv.2)", Main.text_property_lv[1].text);
    }

    [Fact]
    public void SellingPaysTheSellPriceAndRemovesTheWeapon()
    {
        // The selected entry 1 sells for 150, so 400 gold becomes 550 and the selection falls back
        // to entry 0.
        Start(d => { d.GOLD_COUNT = "400"; d.FUWUQI_POOL.Add(Weapon(new[] { 0, 1 }, "150")); d.FUWUQI_ID = 1; });
        Game.Tap("bt_wuQi");
        Assert.True(Main.bt_sell.activeSelf);
        Game.Tap("bt_sell");
        Assert.Equal("550", Saved().GOLD_COUNT);
        Assert.Single(Saved().FUWUQI_POOL);
        Assert.Equal(0, Saved().FUWUQI_ID);
        Assert.False(Main.bt_sell.activeSelf);
        Assert.Null(HostProgram.Find("Cell 1"));
    }

    [Fact]
    public void BoxesOpenedByAdAddARolledWeaponThatThePopupShows()
    {
        Start(d => { d.BOX_COUNT = 1; d.BOX_COUNT_3STAR = 1; });
        Game.Tap("bt_wuQi");
        Game.Tap("bt_box");
        Game.Wait(3f);
        GameData saved = Saved();
        Assert.Equal(0, saved.BOX_COUNT);
        Assert.Equal(2, saved.FUWUQI_POOL.Count);
        Assert.Equal(new[] { 1 }, saved.FUWUQI_NEW_POOL.ToArray());
        FuWuQiProperty got = saved.FUWUQI_POOL[1];
        Assert.InRange(got.hasProperty.Length, 1, 3);
        if (got.hasProperty.Length == 1) Assert.Equal(0, got.hasProperty[0]);   // one property is always attack
        View_getWuQi popup = View_getWuQi.Instance;
        Assert.True(popup.obj_wuQi.activeInHierarchy);
        // The sprite name is f followed by the rolled type plus one, so type 2 shows f3.
        Assert.Equal("f" + (got.PROPERTY_TYPE + 1), popup.icon.GetComponentInChildren<Image>().sprite.name);
        Assert.NotNull(HostProgram.Find("Cell 1"));
        Assert.False(Main.bt_box.activeSelf);

        Game.Tap("view_geWuQi");
        Game.Tap("bt_box_level");                       // the three-star box: three distinct properties
        Game.Wait(3f);
        saved = Saved();
        Assert.Equal(0, saved.BOX_COUNT_3STAR);
        Assert.Equal(3, saved.FUWUQI_POOL[2].hasProperty.Length);
        // A set of the three ids keeps all three only if the roll gave no duplicates.
        Assert.Equal(3, new System.Collections.Generic.HashSet<int>(saved.FUWUQI_POOL[2].hasProperty).Count);
        // Each opened box's new entry index is queued as new.
        Assert.Equal(new[] { 1, 2 }, saved.FUWUQI_NEW_POOL.ToArray());
    }

    [Fact]
    public void AnOwnedCoreIsEquippedALockedOneShowsItsChips()
    {
        // Core 2 is owned, while core 3 is locked with 4 of its 8 chips.
        Start(d => { d.HEXIN_POOL.Add(2); d.HEXIN_CHIP_COUNT[3] = 4; });
        Game.Tap("bt_plane");
        View_main_hexin list = Main.viewPlane.GetComponentInChildren<View_main_hexin>();
        Assert.True(HostProgram.Find("Cell 3").GetComponent<HeXinCellView>().objLock.activeSelf);
        Assert.False(HostProgram.Find("Cell 2").GetComponent<HeXinCellView>().objLock.activeSelf);
        Game.Tap("Cell 2");
        Assert.Equal(2, Saved().HEXIN_ID);
        Assert.True(Shows(PlayerManager.Instance.player.mHeXin, 2));
        Assert.True(Shows(Main.icon_heXin, 2));
        Assert.Equal(HeXinMgr.HeXin_tip(2), list.tip.text);
        // A locked core is not equipped; its chip count and icon show instead.
        Game.Tap("Cell 3");
        Assert.Equal(2, Saved().HEXIN_ID);
        Assert.Contains("(4/8)", list.count_chip.text);
        Assert.True(list.objChipIcon.gameObject.activeSelf);
    }

    [Fact]
    public void TheChipBoxAddsAChipAndUnlocksTheCoreAtItsCount()
    {
        Start(d => d.HEXIN_CHIP_COUNT[1] = 5);          // core 1 unlocks at 6
        UIMananger.Instance.view_box_hexin.SetActive(true);   // as View_over opens it after a won level
        View_box_hexin box = UIMananger.Instance.view_box_hexin.GetComponent<View_box_hexin>();
        Assert.False(box.btClose.activeSelf);
        // Close shows after about two seconds, so it is checked before the wait and again at 2.1
        // seconds.
        Game.Wait(2.1f);
        Assert.True(box.btClose.activeSelf);
        Game.Tap("btOpen");
        Game.Wait(3f);
        Assert.False(box.gameObject.activeSelf);
        GameData saved = Saved();
        // One chip takes core 1 from 5 to its unlock count of 6, so it joins the pool and is
        // equipped at once.
        Assert.Equal(6, saved.HEXIN_CHIP_COUNT[1]);
        Assert.Contains(1, saved.HEXIN_POOL);
        Assert.Equal(1, saved.HEXIN_ID);
        Assert.True(Shows(PlayerManager.Instance.player.mHeXin, 1));
        Assert.Equal("jinbi_piece", View_getWuQi.Instance.icon_goods.sprite.name);
    }
}
