/*
 * Fills an Image from empty at 0.1 per second, reaching full after ten seconds; Reset starts it
 * over.
 */
using BigNumber;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 金币条动画
/// </summary>
public class gold_bar_animation : MonoBehaviour
{
    //百分比
    private float _value;
    //金币条组件
    public Image image;

    //重置
    public void Reset()
    {
        _value = 0;
        image.fillAmount = _value;
    }
    
    //更新
    void Update()
    {
        _value += 0.1f * Time.deltaTime;
        image.fillAmount = _value;
    }
}
