/*
 * A Toggle that raises a parameterless UnityEvent after the base click handling has run.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Toggle_Self : Toggle
{
    //点击事件
    public UnityEvent toggleClickEvent = new UnityEvent();
    
    public override void OnPointerClick(PointerEventData p_data)
    {
        //父函数调用
        base.OnPointerClick(p_data);
        
        //通知事件
        toggleClickEvent.Invoke();
    }
}
