/*
 * Fires coin bullets from a homing shot emitter toward a gold counter and records what each coin
 * is worth, which GoldPool reads when the coins arrive. Game coins share one per-coin value, while
 * main-view coins carry one total that is credited once.
 */
using UnityEngine;
using BigNumber;

public class GoldAnimation : MonoBehaviour 
{
    public BigInteger mainGoldCount=0;
    public BigInteger gameGoldCount = 0;

    private static GoldAnimation _instance;
    public static GoldAnimation Instance
    {
        get { return _instance; }
    }

    public UbhShotCtrl shotCtrl;
    public UbhNwayHomingShot shot;

    /// <summary>
    /// 目标对象游戏界面
    /// </summary>
    public Transform target_game;

    /// <summary>
    /// 目标对象主界面
    /// </summary>
    public Transform target_view;

    public Transform view_center;

    // Use this for initialization
    void Awake () 
    {
        _instance = this;
    }
	
    public void CreateGold (Vector3 p_pos ,BigInteger p_gold) {
        CreateGold(p_pos,2, p_gold);
    }

    public void CreateGold (Vector3 p_pos, int p_count,BigInteger p_gold) 
    {
        // Integer division drops the remainder: 10 gold over 3 coins gives 3 per coin, 9 in total.
        // The field is shared, so a new call changes the value for coins still flying.
        gameGoldCount = p_gold / p_count;
        this.transform.position = p_pos;
        shot.m_bulletNum = p_count;
        shot.m_wayNum = p_count;
        shot.m_betweenAngle = Random.Range(100, 200);
        shot.m_targetTransform = target_game;
        shot.m_homingBeginDelayTime = 0.02f;
        shotCtrl.StartShotRoutine();
    }

    /// <summary>
    /// 创建主界面金币
    /// </summary>
    public void CreatedGold_MainView(BigInteger p_gold)
    {
        mainGoldCount = p_gold;
        this.transform.position = view_center.position;
        shot.m_bulletNum = 10;
        shot.m_wayNum = 10;
        // Ten coins 36 degrees apart make a full 360-degree ring.
        shot.m_betweenAngle = 36;
        shot.m_targetTransform = target_view;
        shot.m_homingBeginDelayTime = 0.15f;
        shotCtrl.StartShotRoutine();
    }
}
