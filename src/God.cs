/*
 * Sets up the play scene when its object awakes. It fixes input and frame settings, measures the
 * camera's visible world rectangle, and surrounds it with four trigger borders just outside the
 * view. It then registers itself as the shared instance, adds the audio, effect, prop, enemy,
 * player, data and level managers, loads the local config, starts the music and creates the first
 * player, so each step can use what the earlier ones set up. Its other methods serve the rest of
 * the game: a self-clearing shake flag, a one-time activity reset, short suffixed text for big
 * numbers and localized strings by id.
 */
using UnityEngine;
using BigNumber;
using LFramework;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class God : MonoBehaviourBase
{
    public int noMoneylevel;
    /// <summary>
    /// 是否是关卡收钱
    /// </summary>
    public bool isMoneyLevel=false;
    /// <summary>
    /// 游戏爆金币倍数
    /// </summary>
    public int gameTimes;

    /// <summary>
    /// 敌人子弹名
    /// </summary>
    public const string NAME_ENEMY_BULLET = "EnemyBullet";

    /// <summary>
    /// 玩家子弹名
    /// </summary>
    public const string NAME_PLAYER_BULLET = "PlayerBullet";

    /// <summary>
    /// 武器子弹名
    /// </summary>
    public const string NAME_WUQI_BULLET = "WuQiBullet";

    /// <summary>
    /// 敌人名
    /// </summary>
    public const string NAME_ENEMY = "Enemy";

    /// <summary>
    /// 玩家名
    /// </summary>
    public const string NAME_PLAYER = "Player";

    /// <summary>
    /// 视角平面左下角
    /// </summary>
    readonly Vector2 VIEW_PORT_LEFT_BOTTOM = new Vector2(0, 0);

    /// <summary>
    /// 视角平面右上角
    /// </summary>
    readonly Vector2 VIEW_PORT_RIGHT_TOP = new Vector2(1, 1);

    /// <summary>
    /// Names given to the four border objects built in Awake, each with a Border component and a
    /// trigger BoxCollider2D.
    /// </summary>
    public readonly string BORDER_UP = "borderUp";
    public readonly string BORDER_DOWN = "borderDown";
    public readonly string BORDER_LEFT = "borderLeft";
    public readonly string BORDER_RIGHT = "borderRight";
    /// <summary>
    /// World-space corners of the camera view, filled in Awake from Camera.main; they stay zero
    /// until then.
    /// </summary>
    public Vector2 MIN_WORLD = Vector2.zero;
    public Vector3 MAX_WORLD = Vector2.zero;

    /// <summary>
    /// Assigned in Awake, so Instance is null before that runs.
    /// </summary>
    private static God _instance;
    public static God Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// 是否在震动
    /// </summary>
    private bool _shakeing;
    /// <summary>
    /// Powers of ten from 10^24 down to 10^3, one for each suffix Y, Z, E, P, T, B, M and K used by
    /// BigIntToString.
    /// </summary>
    BigInteger _bigY = new BigInteger("1000000000000000000000000");
    BigInteger _bigZ = new BigInteger("1000000000000000000000");
    BigInteger _bigE = new BigInteger("1000000000000000000");
    BigInteger _bigP = new BigInteger("1000000000000000");
    BigInteger _bigT = new BigInteger("1000000000000");
    BigInteger _bigB = new BigInteger("1000000000");
    BigInteger _bigM = new BigInteger("1000000");
    BigInteger _bigK = new BigInteger("1000");

    public bool shakeing
    {
        get
        {
            return _shakeing;
        }

        // Every assignment, true or false, schedules ShakeEnd 0.1 seconds later, so a raised flag
        // clears itself.
        set
        {
            _shakeing = value;
            Invoke("ShakeEnd", 0.1f);
        }
    }

    private void ShakeEnd()
    {
        _shakeing = false;
    }

    private void Awake()
    {
        Input.multiTouchEnabled = false;
        Application.targetFrameRate = 60;
        Application.runInBackground = true;
        MIN_WORLD = Camera.main.ViewportToWorldPoint(VIEW_PORT_LEFT_BOTTOM);
        MAX_WORLD = Camera.main.ViewportToWorldPoint(VIEW_PORT_RIGHT_TOP);

        GameObject obj = null;
        BoxCollider2D col = null;
        //四个碰撞边界
        for (int i = 0; i < 4; i++)
        {
            // Each border is a 6-unit-thick trigger box; new objects start at the origin and only
            // one axis is moved, so the other stays at 0.
            obj = new GameObject();
            obj.AddComponent<Border>();
            col = obj.AddComponent<BoxCollider2D>();
            col.isTrigger = true;
            switch (i)
            {
                case 0:
                    obj.name = BORDER_UP;
                    // Width 2 × MAX_WORLD.x spans the view when the camera is centered on x = 0;
                    // centering at MAX_WORLD.y + 3 puts the lower face on the top edge, e.g. with
                    // MAX_WORLD.y = 5 it covers y 5 to 11.
                    col.size = new Vector2(MAX_WORLD.x * 2, 6);
                    obj.transform.SetPositionY(MAX_WORLD.y + 3);
                    break;
                case 1:
                    obj.name = BORDER_DOWN;
                    col.size = new Vector2(MAX_WORLD.x * 2, 6);
                    obj.transform.SetPositionY(MIN_WORLD.y - 3);
                    break;
                case 2:
                    obj.name = BORDER_LEFT;
                    col.size = new Vector2(6, MAX_WORLD.y * 2);
                    obj.transform.SetPositionX(MIN_WORLD.x - 3);
                    break;
                case 3:
                    obj.name = BORDER_RIGHT;
                    col.size = new Vector2(6, MAX_WORLD.y * 2);
                    obj.transform.SetPositionX(MAX_WORLD.x + 3);
                    break;
            }
        }

        obj = null;
        col = null;

        // The instance is set before the managers are added, and AddComponent runs each new
        // component's Awake at once, so those Awakes can already reach God.Instance.
        _instance = this;
        this.gameObject.AddComponent<AudioManager>();
        this.gameObject.AddComponent<EffectManager>();
        this.gameObject.AddComponent<PropManager>();
        this.gameObject.AddComponent<EnemyManager>();
        this.gameObject.AddComponent<PlayerManager>();
        this.gameObject.AddComponent<GameDataManager>();
        this.gameObject.AddComponent<LevelManager>();
        // Config is loaded after the managers exist and before the player is created.
        ConfigLoadManager.LoadLocalConfig();
        AudioManager.Instance.PlayBG("bgmusic");

        // Creates player 1, then sets its animation and refreshes its weapon, since both later
        // calls act on the created PlayerManager.Instance.player.
        PlayerManager.Instance.Create(PlayerType.Player1, PlayerUIAnimation.POSITION_PLAYER_INIT);
        PlayerManager.Instance.player.uiAnimation.SetAnimation(PlayerUIAnimationType.normal);
        PlayerManager.Instance.RefreshWuQi();
    }
    public void PauseAnimation()
    {
    }
    private void PauseAnimationStop()
    {
    }
    public void CutActivite()
    {
        // Acts only while activiteType is 0; setting it to 1 and saving stops later calls from
        // resetting the money count and end time again.
        if (GameDataManager.Instance.gameData.activiteType==0)
        {
            GameDataManager.Instance.gameData.MONEY_COUNT = 0;
            GameDataManager.Instance.gameData.ACTIVITE_ENDTIME_MONEY = DateTime.Now.AddDays(3);
            GameDataManager.Instance.gameData.activiteType = 1;
            GameDataManager.Instance.Save();
        }
    }

    public string BigIntToString(BigInteger p_num)
    {
        // The decimal digit count picks the suffix, three digits per step; the result is the whole
        // part plus one truncated decimal digit, e.g. 1234567 has 7 digits, 1234567 / 10^6 = 1 and
        // 234567 / 10^5 = 2, giving "1.2M".
        int numLength = p_num.ToString().Length;
        if (numLength >= 25)
        {
            return string.Format("{0}.{1}Y", p_num / _bigY, (p_num % _bigY) / (_bigY / 10));
        }
        else if (numLength >= 22)
        {
            return string.Format("{0}.{1}Z", p_num / _bigZ, (p_num % _bigZ) / (_bigZ / 10));
        }
        else if (numLength >= 19)
        {
            return string.Format("{0}.{1}E", p_num / _bigE, (p_num % _bigE) / (_bigE / 10));
        }
        else if (numLength >= 16)
        {
            return string.Format("{0}.{1}P", p_num / _bigP, (p_num % _bigP) / (_bigP / 10));
        }
        else if (numLength >= 13)
        {
            return string.Format("{0}.{1}T", p_num / _bigT, (p_num % _bigT) / (_bigT / 10));
        }
        else if (numLength >= 10)
        {
            return string.Format("{0}.{1}B", p_num / _bigB, (p_num % _bigB) / (_bigB / 10));
        }
        else if (numLength >= 7)
        {
            return string.Format("{0}.{1}M", p_num / _bigM, (p_num % _bigM) / (_bigM / 10));
        }
        else if (numLength >= 4)
        {
            return string.Format("{0}.{1}K", p_num / _bigK, (p_num % _bigK) / (_bigK / 10));
        }
        else
        {
            return p_num.ToString();
        }
    }

    public string GetString(int p_id)
    {
        StringConfig config = LFramework.ConfigLoadManager.stringConfig.GetData(p_id);
        // Chinese and ChineseSimplified both use the simplified text, ChineseTraditional its own
        // column, and every other system language falls back to English.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
                return config.chinese_text;
            case SystemLanguage.ChineseSimplified:
                return config.chinese_text;
            case SystemLanguage.ChineseTraditional:
                return config.traditionalchinese_text;
            default:
                return config.english_text;
        }
    }
    // Update is called every frame, if the MonoBehaviour is enabled.
    void Update()
    {

    }
}
