/*
 * Fires four bullet emitters in an alternating pattern for as long as the weapon is active.
 * Activation sets the volley interval from the equipped weapon's strength level, then restarts a
 * single coroutine that fires the first emitter pair and then the second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BigNumber;
using UnityEngine.UI;
using LitJson;

/**
 * 死神镰刀
 */
public class MultiShotWeapon : Weapon
{
    /** 子弹发射器寄存对象 */
    public UbhShotCtrl shotCtrl01;
    /** 子弹发射器寄存对象 */
    public UbhShotCtrl shotCtrl02;
    /** 子弹发射器寄存对象 */
    public UbhShotCtrl shotCtrl03;
    /** 子弹发射器寄存对象 */
    public UbhShotCtrl shotCtrl04;
    /** 射速 */
    private float _shotSpeed = 0.2f;


    /**
     * 开始执行
     */
    private void OnEnable()
    {

    }

    /**
     * 激活武器
     * @param p_active[bool] 状态
     **/
    public override void WuQiActive(bool p_active)
    {
        // A higher strength gives a shorter interval. For example, level 20 fails the 32 and 24
        // checks and passes 16, so _shotSpeed becomes 0.4.
        int _strengthLv = GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_STRENGTH_LV;
        if(_strengthLv >= 32)
            _shotSpeed = 0.2f;
        else if(_strengthLv >= 24)
            _shotSpeed = 0.3f;
        else if(_strengthLv >= 16)
            _shotSpeed = 0.4f;
        else if(_strengthLv >= 8)
            _shotSpeed = 0.6f;
        else
            _shotSpeed = 0.8f;

        this.activeState = p_active;
        if(p_active)
        {
            // Stopping first keeps repeated activation from running two firing loops at once.
            StopAllCoroutines();
            StartCoroutine(UpdateAI());
        }
        else
            StopAllCoroutines();
    }

    /**
     * 执行ai
     **/
    private IEnumerator UpdateAI()
    {
        while(this.activeState)
        {
            shotCtrl01.StartShotRoutine();
            shotCtrl02.StartShotRoutine();

            // Two half-interval waits make one full cycle of both pairs last _shotSpeed seconds,
            // so a 0.4 interval means 0.2s between pairs.
            yield return new WaitForSeconds(_shotSpeed/2);
            
            shotCtrl03.StartShotRoutine();
            shotCtrl04.StartShotRoutine();

            yield return new WaitForSeconds(_shotSpeed/2);
        }
    }
}
