/*
 * A reusable scroller cell for one core, chosen by data index. SetData turns the toggle on when
 * the index equals the equipped HEXIN_ID, adds the toggle to the shared group, and shows the lock
 * overlay unless HEXIN_POOL holds the index. Clicks arrive through Toggle_Self's event, and the
 * cell forwards the scroller's dataIndex to the stored callback.
 */
using System;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// SetData replaces the callback on each call instead of adding to it, so a reused cell reports
/// only to its latest owner.
/// </summary>
public class HeXinCellView : EnhancedScrollerCellView
{
    //回调事件
    private Action<int> _event_click;
    //切换按钮
    public Toggle_Self toggle;
    //核心信息
    public HeXin icon_heXin;
    //解锁
    public GameObject objLock;
    
    //缓存数据序号
    private int _dataIndex_cache;
    
    //开始
    private void Start()
    {
        //注册按钮
        toggle.toggleClickEvent.AddListener(onClick);
    }

    //点击（实际安装脚本的游戏物体上是不可以注册Unity自带的Button的）
    private void onClick()
    {
        //回调
        _event_click?.Invoke(dataIndex);
    }
    
    //设置核心
    public void SetData(int p_dataIndex, ToggleGroup p_group,Action<int> p_event)
    {
        //更新状态
        _dataIndex_cache = p_dataIndex;
        
        //状态
        toggle.isOn = GameDataManager.Instance.gameData.HEXIN_ID == p_dataIndex;
        
        //切换组
        toggle.group = p_group;
        
        //更新显示
        icon_heXin.SetHeXin(p_dataIndex);
        
        //是否已解锁
        objLock.SetActive(!GameDataManager.Instance.gameData.HEXIN_POOL.Contains(p_dataIndex));
        
        //更新事件
        _event_click = p_event;
    }
}
