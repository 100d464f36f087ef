/*
 * A chest popup that resets to the closed chest on each enable and reveals the close button two
 * seconds later. Opening the chest plays a rewarded video. When it completes, a coroutine plays
 * the open animation over three 0.8-second sound beats, hides the popup and grants one random core
 * chip. Once that core's chip count reaches its unlock threshold, the core is unlocked and
 * equipped, and the game data is saved.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class View_box_hexin : MonoBehaviour
{
    //未领取物体
    public GameObject objNormal;
    //开启后的物体
    public GameObject objBox;
    //宝箱动画
    public Animator boxAnimator;
    //关闭按钮
    public GameObject btClose;
    //打开按钮
    public GameObject btOpen;

    private void Start()
    {
        //注册按钮回调
        UGUIEventListener.Get(btClose).onPointerClickNoParameter.AddListener(ClickCloseCallback);
        UGUIEventListener.Get(btOpen).onPointerClickNoParameter.AddListener(ClickOpenCallback);
    }

    private void OnEnable()
    {
        //隐藏
        if (ironSourceMgr.Instance._videoHuawei && !ironSourceMgr.Instance._viewLock)
        {
            // With both ironSource flags set, the popup closes at once, so nothing is reset and no
            // close timer is scheduled.
            gameObject.SetActive(false);
            return;
        }

        //更新显示
        objNormal.SetActive(true);
        objBox.SetActive(false);
        // The close button stays hidden until ShowClose runs two seconds later through Invoke.
        btClose.SetActive(false);
        //两秒后显示关闭
        Invoke(nameof(ShowClose),2);
    }
    
    //显示关闭按钮
    private void ShowClose()
    {
        btClose.SetActive(true);
    }
    

    //点击关闭
    private void ClickCloseCallback()
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        gameObject.SetActive(false);
    }
    
    //点击打开
    private void ClickOpenCallback()
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
    
        //激励广告
        ironSourceMgr.Instance.ShowRewardVideo(ADScene.rewardVideo_box_chip, BoxAdfinish);
    }
    
    //广告回调
    private void BoxAdfinish()
    {
        //隐藏
        objNormal.SetActive(false);

        objBox.SetActive(true);
        
        // The animation and reward run only after the video callback, so nothing is granted if the
        // ad does not finish.
        StartCoroutine(Animation());
    }
    
    //动画
    private IEnumerator Animation()
    {
        //播放宝箱动画
        boxAnimator.Play("box_open");
        //声效
        AudioManager.Instance.Play("zbloading");
        yield return new WaitForSeconds(0.8f);
        //声效
        AudioManager.Instance.Play("zbloading");
        yield return new WaitForSeconds(0.8f);
        //声效
        AudioManager.Instance.Play("zbloading");
        yield return new WaitForSeconds(0.8f);
        //声效
        AudioManager.Instance.Play("Sound_open");
        //关闭
        gameObject.SetActive(false);
        
        //随机核心碎片
        int t_id = HeXinMgr.RandomHeXinChip();
        // The obtained chip is shown before the counts are updated.
        View_getWuQi.Instance.Set_Chip(t_id);

        // The count rises before the threshold check, so the chip that reaches the threshold
        // unlocks the core at once; for example, 4 chips with a threshold of 5 become 5 and
        // unlock.
        GameDataManager.Instance.gameData.HEXIN_CHIP_COUNT[t_id]++;
        //判断是否足以解锁核心
        if (GameDataManager.Instance.gameData.HEXIN_CHIP_COUNT[t_id] >= HeXinMgr.hexin_unlock_count[t_id])
        {
            //解锁核心
            if (!GameDataManager.Instance.gameData.HEXIN_POOL.Contains(t_id))
            {
                GameDataManager.Instance.gameData.HEXIN_POOL.Add(t_id);
            }

            //切换核心
            GameDataManager.Instance.gameData.HEXIN_ID = t_id;
            
            // Once six or more cores are owned, core 6 is added as well, and only if it is absent.
            if (GameDataManager.Instance.gameData.HEXIN_POOL.Count >= 6 && !GameDataManager.Instance.gameData.HEXIN_POOL.Contains(6))
            {
                GameDataManager.Instance.gameData.HEXIN_POOL.Add(6);
            }
        }
        
        // The data is saved whether or not an unlock happened, so the new chip count persists.
        GameDataManager.Instance.Save();
    }
}
