/*
 * Shows one of three child buttons for an upgrade (free, priced or max), chosen by the type index
 * passed to Set. Init runs lazily from either public method, with a null _price as the
 * not-yet-initialised marker. When gold is short and the upgrade is below the cap, the free button
 * appears, and clicking it plays a rewarded video. When the video completes, the full price is
 * added to gold and the free button's onClick runs the same callbacks that SetCallback registered
 * on all three buttons.
 */
using System.Collections.Generic;
using BigNumber;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 升级按钮
/// </summary>
public class Button_upgrade : MonoBehaviour
{
    //价格
    private Text _price;
    private Text _freePrice;

    //按钮池
    private List<GameObject> _btPool = new List<GameObject>();
    
    //免费金币数量
    private BigInteger _free_gold_count = new BigInteger(0);

    //初始化
    private void Init()
    {
        //获取按钮
        _btPool.Add(transform.Find("Button_free").gameObject);
        _btPool.Add(transform.Find("Button_price").gameObject);
        // The order of these lookups fixes the indices 0 free, 1 priced, 2 max, which Set compares
        // against p_type.
        _btPool.Add(transform.Find("Button_max").gameObject);

        _price = _btPool[1].transform.Find("Text_count").GetComponent<Text>();
        _freePrice = _btPool[0].transform.Find("Text_count").GetComponent<Text>();

        //关闭没有金币功能
       _btPool[0].GetComponent<Button>().enabled = false;
       
       //注册没有金币按钮回调函数
       UGUIEventListener.Get(_btPool[0]).onPointerClick = ClickFreeUpgrade;  
    }
    
    //广告完成回调
    private void ADfinishCallback()
    {
        // GOLD_COUNT is kept as text, so it is parsed, summed and written back as text; for
        // example, gold "30" and price 50 become "80".
        GameDataManager.Instance.gameData.GOLD_COUNT = (_free_gold_count + new BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT)).ToString();
        // The free button's Button component is disabled, so its upgrade listeners run only
        // through this explicit Invoke after the reward.
        _btPool[0].GetComponent<Button>().onClick.Invoke();
    }
    
    //点击购买金币
    private void ClickFreeUpgrade(PointerEventData p_data)
    {
        ironSourceMgr.Instance.ShowRewardVideo(ADScene.rewardVideo_upgrade,ADfinishCallback);
    }
    
    //设置是否免费升级
    public void Set(int p_type, BigInteger p_price = null)
    {
        //初始化
        if (_price == null)
        {
            // Init must run exactly once, because a second run would add the three buttons to the
            // pool again.
            Init();
        }
        
        //设置价格
        _price.text = God.Instance.BigIntToString(p_price);
        
        _freePrice.text = God.Instance.BigIntToString(p_price);
        
        //金币不足
        if (p_type != 2 && new BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT) < p_price)
        {
            // Short on gold below the cap swaps the price button for the free one (index 0) and
            // remembers the price for the ad reward; at the cap (p_type 2) the max button stays.
            _free_gold_count = p_price;
            p_type = 0;
            _price.color = Color.red;
        }
        else
        {
            _price.color = Color.white;
        }
        
        //更新显示按钮
        for (int i = 0; i < _btPool.Count; i++)
        {
            // For example, p_type 1 leaves only the priced button active.
            _btPool[i].SetActive(i == p_type ? true : false);
        }

        if (ironSourceMgr.Instance._videoHuawei && !ironSourceMgr.Instance._viewLock)
        {
            print("11111111111111");
            if (p_type == 0)
            {
                // With p_type 0 this hides the free button too, so no button is shown.
                _btPool[0].SetActive(false);
            }
        }
    }
    
    //设置按钮点击回调
    public void SetCallback(UnityAction p_callback)
    {
        //初始化
        if (_price == null)
        {
            Init();
        }
        
        //注册按钮事件
        for (int i = 0; i < _btPool.Count; i++)
        {
            _btPool[i].GetComponent<Button>().onClick.AddListener(p_callback);
        }
    }
}
