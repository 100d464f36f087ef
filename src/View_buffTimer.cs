/*
 * Places buff timer bars into slots. buffBar is indexed by the integer value of PropType, and pos
 * lists the slot transforms. On enable, every bar is moved back under this object and hidden,
 * which frees every slot. AddBuff places an inactive bar under the first empty slot, then calls
 * Set on the bar either way, so a buff that is already running keeps its slot.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// buff计时器
/// </summary>
public class View_buffTimer : MonoBehaviour
{
    //单例
    public static View_buffTimer _instance;
    public static View_buffTimer Instance => _instance;
    //进度条栏
    public BuffTimer[] buffBar;

    /// <summary>
    /// A slot counts as free only while it has no children.
    /// </summary>
    public Transform[] pos;
    
    
    //awake
    private void Awake()
    {
        // The last instance to wake replaces any earlier one.
        _instance = this;
    }
    
    private void OnEnable()
    {
        
        for (int i = 0; i < buffBar.Length; i++)
        {
            //状态重置
            buffBar[i].transform.parent = transform;
            
            buffBar[i].gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// 添加buff
    /// </summary>
    /// <param name="p_type"></param>
    public void AddBuff(PropType p_type)
    {
        //判断是否重复激活
        if (!buffBar[(int) p_type].isActiveAndEnabled)
        {
            //寻找空位置
            for (int i = 0; i < pos.Length; i++)
            {
                //选中第一个为空的位置
                if (pos[i].childCount <= 0)
                {
                    //绑定位置
                    buffBar[(int) p_type].transform.parent = pos[i];
                    //本地坐标修正
                    buffBar[(int) p_type].transform.localPosition = new Vector3();
                
                    // If every slot is occupied, the bar stays under this object.
                    break;
                }
            }
        }

        //设置buff
        buffBar[(int) p_type].Set();
    }
}
