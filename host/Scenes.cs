// The host's stand-in for the game's Unity scene and prefab files: it builds the Loading scene, the
// SampleScene and the prefabs the boot loads, in code. Only what the code looks up by name, reads by
// shape or needs for contact (colliders, bullet and cell prefabs) is built here; Fill.Blanks gives the
// remaining serialized fields blank objects named after them.
//
// Scene objects of src (MonoBehaviours that nothing AddComponents and no prefab carries):
//   Loading scene: Loading.
//   SampleScene:   God (adds AudioManager, EffectManager, PropManager, EnemyManager, PlayerManager,
//                  GameDataManager, LevelManager), ironSourceMgr, AndroidCallUnity, UmengManager,
//                  Rank_grade_shareMgr, GetNetWorkStatus, UbhObjectPool, GoldAnimation, GoldPool (x2),
//                  BgManager, ScorePromptMgr (+ ScorePrompt cache), UIMananger with the 18 View_* views,
//                  View_buffTimer (in view_game), View_main_hexin (in view_main's plane panel), and the
//                  parts the views carry: Button_upgrade, WuQiIcon, HeXin, gold_bar_animation, BuffTimer.
//   Left out:      HeXinMgr (static members only), PromoteAppIcons (only runs with the ad SDK path that
//                  is hard-coded off), UIScaleAnimation (a pop-in tween nothing depends on).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

public static class Scenes
{
    /// <summary>UIMananger's view fields and the View_* class each one carries, in field order.</summary>
    static readonly (string Field, Type View)[] Views =
    {
        ("view_main", typeof(View_main)), ("view_game", typeof(View_game)), ("view_over", typeof(View_over)),
        ("view_geWuQi", typeof(View_getWuQi)), ("view_set", typeof(View_set)), ("view_revive", typeof(View_revive)),
        ("view_timeLevel", typeof(View_timeLevel)), ("view_gameBlack", typeof(View_gameblack)),
        ("view_teach", typeof(View_teach)), ("view_teach_bt", typeof(View_teach_bt)), ("view_prompt", typeof(View_prompt)),
        ("view_loginReward", typeof(View_loginReward)), ("view_lottery", typeof(View_lottery)),
        ("view_money", typeof(View_money)), ("view_yaMaXun", typeof(View_yamaxun)), ("view_rate", typeof(View_rateUs)),
        ("view_share", typeof(View_share)), ("view_box_hexin", typeof(View_box_hexin)),
    };

    static Scenes()
    {
        // Button_upgrade finds its three buttons by name, each with a Text_count (Button_upgrade.Init);
        // the max button marks the cap and takes no click.
        Fill.Shapes["Button_upgrade"] = go =>
        {
            foreach (string n in new[] { "Button_free", "Button_price", "Button_max" })
            {
                GameObject button = UI(n, go.transform, typeof(Image), typeof(Button));
                button.GetComponent<Button>().interactable = n != "Button_max";
                Txt("Text_count", button.transform);
            }
        };
        Fill.Shapes["WuQiIcon"] = go => go.AddComponent<Image>();      // GetComponentInChildren<Image>
        Fill.Shapes["BuffTimer"] = go => go.AddComponent<Image>();     // GetComponent<Image>
        Fill.Shapes["View_loginReward.days"] = go => Txt("Text_count", go.transform);   // Find("Text_count")
        Fill.Shapes["View_over.text_timeMoney"] = go => UI("icon", go.transform, typeof(Image)); // GetChild(0)
        Fill.Shapes["ScorePromptMgr.scoreP_cache"] = go => go.AddComponent<TMPro.TextMeshPro>();
        Fill.Hidden.Add("ScorePromptMgr.scoreP_cache");                 // ScorePrompt.Set shows them
        // The wheel's grey material marks the timer spin as cooling down (View_lottery compares it with the one of Awake).
        Fill.Shapes["View_lottery.image_lottery"] = go => go.GetComponent<Image>().material = new Material { name = "grey" };
        Fill.Shapes["View_teach.teachs"] = go => Txt("page", go.transform).text = go.name;   // which page shows
    }

    // ---- small builders ----

    static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        return With(new GameObject(name), parent, components);
    }

    /// <summary>A UI object: a RectTransform first, then the components.</summary>
    static GameObject UI(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<RectTransform>();
        return With(go, parent, components);
    }

    /// <summary>go placed under parent (at its origin) with the components added.</summary>
    static GameObject With(GameObject go, Transform parent, params Type[] components)
    {
        if (parent != null) { go.transform.parent = parent; go.transform.localPosition = Vector3.zero; }
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    static Text Txt(string name, Transform parent)
    {
        return UI(name, parent, typeof(Text)).GetComponent<Text>();
    }

    /// <summary>An inactive root: nothing under it wakes until Wake.</summary>
    static GameObject Root(string name, bool ui = false)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        if (ui) go.AddComponent<RectTransform>();
        return go;
    }

    /// <summary>Fills the blanks, then activates: Awake and OnEnable run over the whole tree, parents first.</summary>
    static void Wake(GameObject root)
    {
        Fill.Blanks(root);
        root.SetActive(true);
    }

    static GameObject Panel(string name, Transform parent, bool active)
    {
        GameObject go = UI(name, parent);
        go.SetActive(active);
        return go;
    }

    /// <summary>Blanks for these fields of owner, placed under panel instead of owner's object.</summary>
    static void Group(MonoBehaviour owner, GameObject panel, params string[] fields)
    {
        foreach (string f in fields) Fill.Field(owner, f, panel.transform);
    }

    static CircleCollider2D Trigger(GameObject go, float radius)
    {
        CircleCollider2D c = go.AddComponent<CircleCollider2D>();
        c.isTrigger = true;
        c.radius = radius;
        return c;
    }

    static void Register(string path, GameObject root)
    {
        Fill.Blanks(root);
        EngineHost.RegisterPrefab(path, root);
    }

    static GameObject Prefab(string path) { return Resources.Load(path) as GameObject; }

    static void MainCamera()
    {
        GameObject go = Obj("Main Camera", null);
        go.transform.position = new Vector3(0, 0, -10);
        go.AddComponent<Camera>();
    }

    // ---- scenes ----

    /// <summary>The Loading scene: a camera, and Loading with its percent label (shown once loading starts).</summary>
    public static void BuildLoading()
    {
        MainCamera();
        GameObject root = Root("Loading", true);
        Text text = Txt("text", root.transform);
        text.gameObject.SetActive(false);
        root.AddComponent<Loading>().text = text.gameObject;
        Wake(root);
    }

    /// <summary>SampleScene: camera, SDK singletons, God (ship, weapon, managers), gold, background, prompts, UI.</summary>
    public static void BuildSample()
    {
        MainCamera();
        // Each of these only sets its Instance in Awake (or Start); later Awakes and Starts read them.
        foreach (Type t in new[] { typeof(ironSourceMgr), typeof(AndroidCallUnity), typeof(UmengManager),
                                   typeof(Rank_grade_shareMgr), typeof(GetNetWorkStatus), typeof(UbhObjectPool) })
            Obj(t.Name, null, t);
        // God.Awake reads Camera.main, adds the managers, loads the config and creates the ship and its weapon.
        Obj("God", null, typeof(God));
        BuildGold();
        BuildBackground();
        GameObject prompts = Root("ScorePromptMgr");
        prompts.AddComponent<ScorePromptMgr>();
        Wake(prompts);
        BuildUI();
    }

    /// <summary>GoldAnimation shoots coins (bullets named "jinbi") that home on the pool of the view they pay into.</summary>
    static void BuildGold()
    {
        GoldPool main = Pool("GoldPool_main", GoldPoolView.MainView, new Vector3(-4f, 8.8f, 0));
        GoldPool game = Pool("GoldPool_game", GoldPoolView.GameView, new Vector3(4f, 8.8f, 0));
        Transform center = Obj("view_center", null).transform;   // where main-menu bursts start

        GameObject root = Root("GoldAnimation");
        GoldAnimation anim = root.AddComponent<GoldAnimation>();
        anim.shotCtrl = Obj("shotCtrl", root.transform, typeof(UbhShotCtrl)).GetComponent<UbhShotCtrl>();
        anim.shotCtrl.m_loop = false;
        anim.shot = Obj("shot", root.transform, typeof(UbhNwayHomingShot)).GetComponent<UbhNwayHomingShot>();
        anim.shot.m_bulletPrefab = Prefab("Prefabs/jinbi");
        anim.shot.m_bulletSpeed = 12f;
        anim.shotCtrl.m_shotList.Add(new UbhShotCtrl.ShotInfo { m_shotObj = anim.shot });
        anim.target_game = game.transform;
        anim.target_view = main.transform;
        anim.view_center = center;
        Wake(root);
        Wake(main.gameObject);
        Wake(game.gameObject);
    }

    static GoldPool Pool(string name, GoldPoolView type, Vector3 pos)
    {
        GameObject go = Root(name);
        go.transform.position = pos;
        Trigger(go, 0.5f);
        GoldPool pool = go.AddComponent<GoldPool>();
        pool.type = type;
        return pool;
    }

    /// <summary>BgManager scrolls its child sprites in order and wraps a tile 15.5 units under the first one.</summary>
    static void BuildBackground()
    {
        GameObject root = Root("BgManager");
        root.AddComponent<BgManager>();
        for (int i = 0; i < 2; i++)
            Obj("bg" + i, root.transform, typeof(SpriteRenderer)).transform.localPosition = new Vector3(0, 15.5f * i, 5);
        Wake(root);
    }

    /// <summary>The canvas with UIMananger and its 18 views; only view_main starts active.</summary>
    static void BuildUI()
    {
        GameObject canvas = Root("Canvas", true);
        UIMananger ui = canvas.AddComponent<UIMananger>();
        Dictionary<string, MonoBehaviour> v = new Dictionary<string, MonoBehaviour>();
        foreach ((string field, Type view) in Views)
        {
            GameObject go = UI(field, canvas.transform, view);
            go.SetActive(field == "view_main");
            typeof(UIMananger).GetField(field).SetValue(ui, go);
            v[field] = (MonoBehaviour)go.GetComponent(view);
        }
        MainView((View_main)v["view_main"]);
        GameView((View_game)v["view_game"]);
        OverView((View_over)v["view_over"]);
        GetWuQiView((View_getWuQi)v["view_geWuQi"]);
        ReviveView((View_revive)v["view_revive"]);
        Txt("text", ui.view_prompt.transform);   // View_prompt.ShowDialog: GetComponentInChildren<Text>
        TeachButtons((View_teach_bt)v["view_teach_bt"], (View_main)v["view_main"]);
        Wake(canvas);
    }

    /// <summary>A level strip: the current label in the strip itself (it moves), last and next each in a slot (they hide).</summary>
    static void Strip(Transform parent, out Text last, out Text current, out Text next, out GameObject strip)
    {
        strip = UI("level", parent);
        current = Txt("text_level_current", strip.transform);
        last = Txt("text_level_last", UI("level_last", strip.transform).transform);
        next = Txt("text_level_next", UI("level_next", strip.transform).transform);
    }

    static void MainView(View_main m)
    {
        Transform t = m.transform;
        GameObject strip;
        Strip(t, out m.text_level_last, out m.text_level_current, out m.text_level_next, out strip);
        Group(m, strip, "bossTag", "boxTag");
        Group(m, m.gameObject, "bt_plane", "bt_wuQi", "bt_lottery", "bt_money", "btShare");
        Group(m, m.bt_plane.gameObject, "tag_up_plane");
        Group(m, m.bt_wuQi.gameObject, "tag_up_wuQi", "redPoint_wuQi");
        Group(m, m.bt_lottery, "redPoint_lottery");
        Group(m, m.bt_money, "obj_yaMaXun_icon", "obj_money_icon");
        Group(m, m.gameObject, "obj_yaMaXun_lock");
        Group(m, m.obj_yaMaXun_lock, "text_tip_yamaxun");   // the lock's tip hides with it
        Group(m, m.btShare, "icon_share_money");
        // The plane panel: ship upgrades, and the cores (View_main_hexin).
        m.viewPlane = Panel("viewPlane", t, false);
        Group(m, m.viewPlane, "text_shot_lv", "text_shot_count", "bt_shot_up", "text_atk_lv", "text_atk_count", "bt_atk_up");
        View_main_hexin hexin = UI("view_main_hexin", m.viewPlane.transform, typeof(View_main_hexin)).GetComponent<View_main_hexin>();
        hexin.cellViewPrefab = Prefab("Prefabs/HeXinCellView").GetComponent<HeXinCellView>();
        // The weapon panel: the scroller of owned weapons, property rows, boxes, sell.
        m.viewFuWuQi = Panel("viewFuWuQi", t, false);
        Group(m, m.viewFuWuQi, "scroller", "group", "arrow", "view_bg_wuqi", "bg_tiao_wuqi", "text_property_lv",
            "text_property_count", "bt_property_up", "text_wuqi_price", "sellObj", "bt_sell", "box_level_abount",
            "text_box_levelAbount", "bt_box", "text_box", "redPoint_box", "bt_box_level", "text_box_level",
            "text_box_level_lock", "redPoint_box_3Star");
        for (int i = 0; i < m.text_property_count.Length; i++)   // a row's value hides with its label
            m.text_property_count[i].transform.parent = m.text_property_lv[i].transform;
        m.cellViewPrefab = Prefab("Prefabs/WuQiCellView").GetComponent<WuQiCellView>();
        // The daily-income popup and the income bar.
        m.view_MeiRiShouYi = Panel("view_MeiRiShouYi", t, false);
        Group(m, m.view_MeiRiShouYi, "text_shoyi_gold", "bt_shouYi_get", "bt_shouYi_get_double");
        m.riChangShouYi = Panel("riChangShouYi", t, true);
        Group(m, m.riChangShouYi, "riChangShouYi_time", "riChangShouYi_gold", "riChangShouYi_bar01", "riChangShouYi_bar02");
    }

    static void GameView(View_game g)
    {
        Transform t = g.transform;
        GameObject strip;
        Strip(t, out g.text_level_last, out g.text_level_current, out g.text_level_next, out strip);
        Group(g, strip, "boxTag");
        // Start hangs bossWarning under the boss prompt (after sizing it in the prompts' parent).
        Transform prompts = UI("prompts", t).transform;
        g.text_prompt_boss = Txt("text_prompt_boss", UI("prompt_boss", prompts).transform);
        g.text_prompt_wave = Txt("text_prompt_wave", UI("prompt_wave", prompts).transform);
        Group(g, g.text_prompt_boss.transform.parent.gameObject, "bossWarning");
        UI("buffTimer", t, typeof(View_buffTimer));
    }

    static void OverView(View_over o)
    {
        // Slots 000..004 of the level strip; the labels' slots hide past the ends.
        GameObject strip = UI("level", o.transform);
        GameObject[] slots = new GameObject[5];
        for (int i = 0; i < 5; i++) slots[i] = UI("level00" + i + "_obj", strip.transform);
        o.level000_obj = slots[0]; o.level001_obj = slots[1]; o.level002_obj = slots[2];
        o.level003_obj = slots[3]; o.level004_obj = slots[4];
        o.text_level_last = Txt("text_level_last", slots[0].transform);
        o.text_level_current = Txt("text_level_current", slots[1].transform);
        o.text_level_next = Txt("text_level_next", slots[2].transform);
        o.text_level_next_next = Txt("text_level_next_next", slots[3].transform);
        o.money_get_view = Panel("money_get_view", o.transform, false);
        Group(o, o.money_get_view, "text_money_count", "text_tip", "bt_money_get", "bt_money_close");
    }

    static void GetWuQiView(View_getWuQi w)
    {
        Group(w, w.gameObject, "obj_goods", "obj_wuQi", "obj_box", "obj_star");
        Group(w, w.obj_goods, "icon_goods", "count_goods");
        Group(w, w.obj_wuQi, "icon", "stars");
        Group(w, w.obj_box, "boxAnimator");
    }

    /// <summary>The revive offer's back button (shown by the countdown after 1 s) calls BackMenu, as its inspector wiring does.</summary>
    static void ReviveView(View_revive r)
    {
        Button back = UI("back_btn", r.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
        back.onClick.AddListener(r.BackMenu);
        back.gameObject.SetActive(false);
        r.back_btn = back.gameObject;
    }

    /// <summary>
    /// The tutorial lifts real buttons over its overlay: step 2 opens the weapon panel and 3 a box (the
    /// level-5 box lesson, View_teach page 4), step 6 is the cash button (View_main.ShowTeach). Steps
    /// 0, 1, 4 and 5 are not told by the code; they get blanks.
    /// </summary>
    static void TeachButtons(View_teach_bt tb, View_main m)
    {
        Transform[] bts = new Transform[7];
        for (int i = 0; i < bts.Length; i++) bts[i] = UI("teach_bts" + i, tb.transform).transform;
        bts[2] = m.bt_wuQi.transform;
        bts[3] = m.bt_box.transform;
        bts[6] = m.bt_money.transform;
        tb.teach_bts = bts;
    }

    // ---- prefabs ----

    /// <summary>The prefabs the boot loads or the scene references.</summary>
    public static void RegisterPrefabs()
    {
        BuildPlayer("PlayerWithShot", PlayerType.Player1);
        BuildPlayer("PlayerWithShot_player2", PlayerType.Player2);
        GameObject bullet = Bullet("WuQi/WuQi001Bullet", God.NAME_PLAYER_BULLET, 0.2f);
        // WuQi001: shotCtrl01/02 fire left and right, 03/04 up and down (its animators pair them so).
        BuildWeapon("WuQi001", typeof(WuQi001), typeof(UbhBaseShot), new[] { 90f, -90f, 0f, 180f }, bullet);
        WeaponPrefabs();

        GameObject coin = Root("jinbi");   // GoldPool: the collider's own object is named "jinbi" and is the UbhBullet
        coin.AddComponent<SpriteRenderer>();
        coin.AddComponent<UbhBullet>();
        Trigger(coin, 0.25f);
        Register("Prefabs/jinbi", coin);

        Register("Prefabs/bgChip", With(Root("bgChip"), null, typeof(SpriteRenderer)));
        Register("TextPrompt", With(Root("TextPrompt"), null, typeof(TMPro.TextMeshPro)));
        LevelPrefabs();
        Register("Prefabs/WuQiCellView", Cell<WuQiCellView>(c => c.toggle = c.GetComponent<Toggle_Self>()));
        Register("Prefabs/HeXinCellView", Cell<HeXinCellView>(c => c.toggle = c.GetComponent<Toggle_Self>()));
    }

    /// <summary>A scroller cell: the cell is tapped itself, so its Toggle_Self is on its root (set into its toggle field).</summary>
    static GameObject Cell<T>(Action<T> setToggle) where T : Component
    {
        GameObject root = With(Root(typeof(T).Name, true), null, typeof(Toggle_Self), typeof(T));
        setToggle(root.GetComponent<T>());
        return root;
    }

    /// <summary>
    /// What a level spawns: the enemies (the collider on a direct child named "Enemy"), the props (PropManager
    /// adds Prop; its collider is on the root, whose name holds "Prop") and the effects (EffectManager adds Effect).
    /// </summary>
    static void LevelPrefabs()
    {
        foreach (EnemyType type in Enum.GetValues(typeof(EnemyType)))
        {
            if (type == EnemyType.Null) continue;
            GameObject enemy = With(Root(type.ToString()), null, typeof(SpriteRenderer), typeof(Enemy));
            Trigger(Obj(God.NAME_ENEMY, enemy.transform), 0.5f);
            Register("Enemy/" + type, enemy);
        }
        foreach (string name in new[] { "Prop001", "Prop002", "Prop003", "Prop004", "Prop005", "Prop006", "Prop007", "Prop008", "PropBox", "PropMoney" })
        {
            GameObject prop = Root(name);
            Obj("sprite", prop.transform, typeof(SpriteRenderer));
            Trigger(prop, 0.5f);
            Register("Prop/" + name, prop);
        }
        foreach (string name in new[] { "ExplosionFireballBlue", "SoftFightAction", "SoftFightAction_adv", "MagicNovaBlue",
                                        "MagicSoftmuzzleFire", "WuQi005Bomb", "PowerupActivateGreen", "LightningExplosionBlue" })
            Register("Effect/" + name, With(Root(name), null, typeof(ParticleSystem)));
    }

    /// <summary>
    /// A ship: the aura (obj_atk, scaled by range) holds the gear sprites and the gearCollision trigger;
    /// hpBody is the hit box; the side weapon goes under "WuQi"; the revive shield starts hidden.
    /// </summary>
    static void BuildPlayer(string name, PlayerType type)
    {
        GameObject root = Root(name);
        Player p = root.AddComponent<Player>();
        p.type = type;
        p.uiAnimation = root.AddComponent<PlayerUIAnimation>();
        Obj("WuQi", root.transform);
        p.hpBody = Obj("hpBody", root.transform, typeof(SpriteRenderer));
        Trigger(p.hpBody, 0.4f);
        p.obj_atk = Obj("obj_atk", root.transform);
        p.halo_image = Obj("halo_image", p.obj_atk.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        p.gear = Obj("gear", p.obj_atk.transform, typeof(SpriteRenderer)).transform;
        p.gear_image = p.gear.GetComponent<SpriteRenderer>();
        p.gear_speedLine = Obj("gear_speedLine", p.obj_atk.transform, typeof(SpriteRenderer)).transform;
        p.gearCollision = Obj("gearCollision", p.obj_atk.transform);
        Trigger(p.gearCollision, 1.6f);
        p.wuAnimation = Obj("wuAnimation", root.transform, typeof(SpriteRenderer));
        p.wuAnimation.SetActive(false);
        p.mHeXin = Obj("mHeXin", root.transform, typeof(HeXin)).GetComponent<HeXin>();
        Register("Player/" + name, root);
    }

    /// <summary>A bullet: the UbhBullet on the root, its trigger on a child whose name says whose bullet it is.</summary>
    static GameObject Bullet(string path, string colliderName, float radius)
    {
        GameObject root = Root(path.Substring(path.LastIndexOf('/') + 1), false);
        root.AddComponent<SpriteRenderer>();
        root.AddComponent<UbhBullet>();
        Trigger(Obj(colliderName, root.transform), radius);
        Register(path, root);
        return root;
    }

    /// <summary>
    /// A side weapon "WuQi/name": the weapon class on the root and one shot controller per angle, set into
    /// its fields shotCtrl01, shotCtrl02, ...; each controller fires a burst (bursts shots, afterDelay apart)
    /// from a shot object of shotType turned to its angle (0 = up). Animators etc. come from Fill.
    /// </summary>
    public static GameObject BuildWeapon(string name, Type weapon, Type shotType, float[] angles, GameObject bullet,
        int bursts = 5, float afterDelay = 0.3f, float speed = 12f, Action<GameObject> shape = null)
    {
        GameObject root = Root(name);
        Component w = root.AddComponent(weapon);
        for (int i = 0; i < angles.Length; i++)
        {
            string field = "shotCtrl" + (i + 1).ToString("00");
            UbhShotCtrl ctrl = Obj(field, root.transform, typeof(UbhShotCtrl)).GetComponent<UbhShotCtrl>();
            ctrl.m_loop = false;
            UbhBaseShot shot = (UbhBaseShot)Obj("shot", ctrl.transform, shotType).GetComponent(shotType);
            shot.transform.localEulerAngles = new Vector3(0, 0, angles[i]);
            shot.m_bulletPrefab = bullet;
            shot.m_bulletSpeed = speed;
            for (int k = 0; k < bursts; k++) ctrl.m_shotList.Add(new UbhShotCtrl.ShotInfo { m_shotObj = shot, m_afterDelay = afterDelay });
            FieldInfo f = weapon.GetField(field);
            if (f != null) f.SetValue(w, ctrl);
        }
        if (shape != null) shape(root);
        Register("WuQi/" + name, root);
        return root;
    }

    /// <summary>
    /// The side weapons WuQi002 ... WuQi010 (WuQiType WuQI02 ... WuQI10). The class each prefab carries follows
    /// the numbers where the code tells them (WuQi002, Weapon003 ... Weapon005; the bullet scripts WuQi005_audio,
    /// WuQiBullet006, WuQi008_audio, WuQi009_audio); the three pair/cycle classes share the rest, the slow
    /// one-at-a-time QuadCycleWeapon throwing the black holes. Controllers fire one shot per start (the weapons
    /// time them), except Weapon003's, which fire every m_afterDelay until stopped.
    /// </summary>
    static void WeaponPrefabs()
    {
        GameObject plain = Bullet("WuQi/WuQiBullet", God.NAME_PLAYER_BULLET, 0.2f);
        GameObject homing = Bullet("WuQi/WuQi005Bullet", God.NAME_PLAYER_BULLET, 0.25f);
        homing.AddComponent<WuQi005_audio>();
        // The black hole pulls and hurts what its own trigger catches; Border releases it (its collider is a "PlayerBullet").
        GameObject hole = Bullet("WuQi/WuQi006Bullet", God.NAME_PLAYER_BULLET, 1.5f);
        hole.transform.GetChild(0).gameObject.AddComponent<WuQiBullet006>();
        GameObject charm = Bullet("WuQi/WuQi008Bullet", God.NAME_PLAYER_BULLET, 0.3f);
        charm.AddComponent<WuQi008_audio>();
        GameObject lightning = Bullet("WuQi/WuQi009Bullet", God.NAME_PLAYER_BULLET, 0.3f);
        lightning.AddComponent<WuQi009_audio>();
        float[] cross = { 0f, 180f, 90f, -90f };        // fired 01, 03, 02, 04 they go round: up, left, down, right
        float[] diagonal = { 45f, -45f, 135f, -135f };  // fired in pairs: the front two, then the back two
        BuildWeapon("WuQi002", typeof(WuQi002), typeof(UbhBaseShot), cross, plain, 1, 0f);
        BuildWeapon("WuQi003", typeof(Weapon003), typeof(UbhBaseShot), new float[8], plain, 1, 0.5f, 12f, Drones);
        BuildWeapon("WuQi004", typeof(Weapon004), typeof(UbhBaseShot), new float[0], null, shape: Lasers);
        // Weapon005: shotCtrl01 fires after animatorLeft, 03 after Up, 02 after Right, 04 after Down.
        BuildWeapon("WuQi005", typeof(Weapon005), typeof(UbhHomingShot), new[] { 90f, -90f, 0f, 180f }, homing, 1, 0f, 10f,
            go => go.GetComponent<Weapon005>().warningRange = WarningRange(go));
        BuildWeapon("WuQi006", typeof(QuadCycleWeapon), typeof(UbhBaseShot), cross, hole, 1, 0f, 3f);
        BuildWeapon("WuQi007", typeof(MultiShotWeapon), typeof(UbhBaseShot), diagonal, plain, 1, 0f);
        BuildWeapon("WuQi008", typeof(QuadPairWeapon), typeof(UbhBaseShot), cross, charm, 1, 0f);
        BuildWeapon("WuQi009", typeof(MultiShotWeapon), typeof(UbhBaseShot), cross, lightning, 1, 0f);
        BuildWeapon("WuQi010", typeof(QuadPairWeapon), typeof(UbhBaseShot), diagonal, plain, 1, 0f);
    }

    /// <summary>The trigger in which Weapon003/005 pick their targets (colliders named with "Enemy").</summary>
    static GameObject WarningRange(GameObject weapon)
    {
        GameObject range = Obj("warningRange", weapon.transform);
        Trigger(range, 8f);
        return range;
    }

    /// <summary>
    /// Weapon003's squadron: eight drones round the ship, each turning its looping shot controller; the animator
    /// on the weapon's own object (where the clip's event is sent) plays "wuqi003_xiaofeiji" while "m_active" is set.
    /// </summary>
    static void Drones(GameObject root)
    {
        Weapon003 w = root.GetComponent<Weapon003>();
        w.WeaponTransforms = new Transform[8];
        for (int i = 0; i < 8; i++)
        {
            Transform drone = Obj("drone" + i, root.transform, typeof(SpriteRenderer)).transform;
            drone.localPosition = new Vector3(Mathf.Cos(i * Mathf.PI / 4f) * 1.2f, Mathf.Sin(i * Mathf.PI / 4f) * 1.2f, 0);
            Transform ctrl = root.transform.Find("shotCtrl" + (i + 1).ToString("00"));
            ctrl.parent = drone;
            ctrl.localPosition = Vector3.zero;
            ctrl.GetComponent<UbhShotCtrl>().m_loop = true;
            w.WeaponTransforms[i] = drone;
        }
        AnimationClip clip = new AnimationClip { name = "wuqi003_xiaofeiji", length = 1f };
        RuntimeAnimatorController controller = new RuntimeAnimatorController { animationClips = new[] { clip } };
        controller.boolStates["m_active"] = clip;
        w.m_animator = root.AddComponent<Animator>();
        w.m_animator.runtimeAnimatorController = controller;
        w.warningRange = WarningRange(root);
    }

    /// <summary>Weapon004's two beams, up and down the screen; each hits with a trigger named "WuQiBullet", as wide as the beam's x scale.</summary>
    static void Lasers(GameObject root)
    {
        Weapon004 w = root.GetComponent<Weapon004>();
        w.jiGuang = Beam("jiGuang", root.transform, 16f);
        w.jiGuang1 = Beam("jiGuang1", root.transform, -16f);
    }

    static GameObject Beam(string name, Transform parent, float y)
    {
        GameObject beam = Obj(name, parent, typeof(SpriteRenderer));
        GameObject hit = Obj(God.NAME_WUQI_BULLET, beam.transform);
        hit.transform.localPosition = new Vector3(0, y, 0);
        BoxCollider2D box = hit.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(1.5f, 32f);
        return beam;
    }
}
