/*
 * Shows a modal reward popup: gold, money, a chip or boxes in a goods panel, or a weapon with a
 * star rating, either at once or after a box-opening animation. Awake records the instance and
 * hides the panel. Each Set method plays a sound and activates the object before its own
 * sub-panel, because OnEnable hides all sub-panels whenever the object becomes active. A click
 * closes the popup only once the goods or weapon panel is showing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 获得宝箱动画板
/// </summary>
public class View_getWuQi : MonoBehaviour
{

    /// <summary>
    /// 实例
    /// </summary>
    private static View_getWuQi _instance;
    /// <summary>
    /// Assigned in Awake, so it is usable even while the popup is hidden.
    /// </summary>
    public static View_getWuQi Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// 物品对象
    /// </summary>
    public GameObject obj_wuQi;
    /// <summary>
    /// 宝箱对象
    /// </summary>
    public GameObject obj_box;
    /// <summary>
    /// 扣除道具对象
    /// </summary>
    public GameObject obj_goods;

    /// <summary>
    /// Shown only by Set_box with star3 set; OnEnable hides it again.
    /// </summary>
    public GameObject obj_star;
    /// <summary>
    /// 宝箱动画组件
    /// </summary>
    public Animator boxAnimator;
    /// <summary>
    /// 武器图片组件
    /// </summary>
    public WuQiIcon icon;
    /// <summary>
    /// 评分星星
    /// </summary>
    public GameObject[] stars;

    /// <summary>
    /// 扣除道具图标
    /// </summary>
    public Image icon_goods;
    /// <summary>
    /// 扣除道具数量
    /// </summary>
    public Text count_goods;


    private void Awake()
    {
        _instance = this;

        // Hides itself right after registering, so the popup starts closed; the click listener
        // stays attached for later openings.
        gameObject.SetActive(false);
        UGUIEventListener.Get(gameObject).onPointerClick += ClickCallback;
    }

    private void OnEnable()
    {
        obj_goods.SetActive(false);
        obj_box.SetActive(false);
        obj_wuQi.SetActive(false);

        obj_star.SetActive(false);
    }
    /// <summary>
    /// 设置金币显示
    /// </summary>
    /// <param name="p_count"></param>
    public void Set_gold(BigNumber.BigInteger p_count)
    {
        AudioManager.Instance.Play("Sound_open");
        // If the popup is already open, OnEnable does not run again, so panels left active by a
        // previous call stay visible.
        gameObject.SetActive(true);
        obj_goods.SetActive(true);
        // Gold uses the BigInteger formatter shared with the HUD, while money below uses a
        // two-decimal dollar string.
        count_goods.text = "x" + God.Instance.BigIntToString(p_count);
        icon_goods.sprite = Resources.Load("Image/jinbi",typeof(Sprite)) as Sprite;
        icon_goods.SetNativeSize();
    }

    /// <summary>
    /// 设置金钱显示
    /// </summary>
    /// <param name="p_count"></param>
    public void Set_money(float p_count)
    {
        AudioManager.Instance.Play("Sound_open");
        gameObject.SetActive(true);
        obj_goods.SetActive(true);
        count_goods.text = string.Format("${0}", p_count.ToString("0.00"));
        icon_goods.sprite = Resources.Load("Image/cash", typeof(Sprite)) as Sprite;
        icon_goods.SetNativeSize();
    }

    /// <summary>
    /// 设置核心显示
    /// </summary>
    /// <param name="p_id"></param>
    public void Set_Chip(int p_id)
    {
        AudioManager.Instance.Play("Sound_open");
        gameObject.SetActive(true);
        obj_goods.SetActive(true);
        // A chip reward always shows a count of one.
        count_goods.text = "x" + 1;
        icon_goods.sprite = Resources.Load("Image/" + HeXinMgr.GetChipImage(p_id), typeof(Sprite)) as Sprite;
        icon_goods.SetNativeSize();
    }

    /// <summary>
    /// 设置宝箱显示
    /// </summary>
    /// <param name="p_count"></param>
    public void Set_box(int p_count , bool star3 = false)
    {
        AudioManager.Instance.Play("Sound_open");
        gameObject.SetActive(true);
        obj_goods.SetActive(true);
        obj_star.SetActive(star3);
        count_goods.text = "x" + p_count;
        icon_goods.sprite = Resources.Load("Image/xiangzi", typeof(Sprite)) as Sprite;
        icon_goods.SetNativeSize();
    }


    /// <summary>
    /// 设置显示
    /// </summary>
    /// <param name="p_data"></param>
    public void Set_fuWuQi(FuWuQiProperty p_data)
    {
        AudioManager.Instance.Play("Sound_open");
        gameObject.SetActive(true);
        obj_wuQi.SetActive(true);
        //设置评分星星数量
        for (int i = 0; i < stars.Length; i++)
        {
            // Exactly one star shows, the one at index hasProperty.Length - 1: three properties
            // light stars[2], and an empty array lights none.
            stars[i].SetActive(i== p_data.hasProperty.Length-1);
        }
        //设置武器图片
        icon.SetIcon((WuQiType)p_data.PROPERTY_TYPE);
    }



    /// <summary>
    /// 设置动画显示
    /// </summary>
    /// <param name="p_data"></param>
    public void Set(FuWuQiProperty p_data)
    {
        AudioManager.Instance.Play("Sound_open");

        //设置评分星星数量
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i == p_data.hasProperty.Length - 1);
        }
        // Activation must come before StartCoroutine, since a coroutine cannot start on an
        // inactive object.
        gameObject.SetActive(true);
        //设置武器图片
        icon.SetIcon((WuQiType)p_data.PROPERTY_TYPE);
        obj_box.SetActive(true);
        obj_wuQi.SetActive(false);
        StartCoroutine(Animation());
    }
    /// <summary>
    /// 宝箱开启动画
    /// </summary>
    IEnumerator Animation()
    {
        // Three 0.8 s waits put the reveal 2.4 s after the animation starts; WaitForSeconds uses
        // scaled time, so a lowered Time.timeScale stretches it.
        boxAnimator.Play("box_open");
        AudioManager.Instance.Play("zbloading");
        yield return new WaitForSeconds(0.8f);
        AudioManager.Instance.Play("zbloading");
        yield return new WaitForSeconds(0.8f);
        AudioManager.Instance.Play("zbloading");
        yield return new WaitForSeconds(0.8f);
        AudioManager.Instance.Play("Sound_open");
        obj_box.SetActive(false);
        obj_wuQi.SetActive(true);
    }
    /// <summary>
    /// 点击关闭
    /// </summary>
    private void ClickCallback(PointerEventData p_eventData)
    {
        // During the box animation neither panel is active, so clicks are ignored until the weapon
        // appears.
        if (obj_wuQi.activeSelf || obj_goods.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }
}
