/*
 * Drives a weapon that fires its four shot controllers one after another in the order 1, 3, 2, 4
 * and repeats while active. WuQiActive sets the round length from the strength level, with higher
 * levels firing faster, then restarts or stops the loop.
 */
using UnityEngine;
using System.Collections;

public class WuQi002 : Weapon {

    public UbhShotCtrl shotCtrl01;
    public UbhShotCtrl shotCtrl02;
    public UbhShotCtrl shotCtrl03;
    public UbhShotCtrl shotCtrl04;

    private float _shotSpeed = 0.2f;
    void OnEnable() {

    }

    public override void WuQiActive(bool p_active)
    {
        int g_strengthLV = GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_STRENGTH_LV;
        // Level 32 and up gives a 0.2 second round; below 8 it is 0.8 seconds.
        if (g_strengthLV >= 32)
        {
            _shotSpeed = 0.2f;
        }
        else if (g_strengthLV >= 24)
        {
            _shotSpeed = 0.3f;
        }
        else if (g_strengthLV >= 16)
        {
            _shotSpeed = 0.4f;
        }
        else if (g_strengthLV >= 8)
        {
            _shotSpeed = 0.6f;
        }
        else
        {
            _shotSpeed = 0.8f;
        }
        activeState = p_active;
        if (p_active)
        {
            StopAllCoroutines();
            StartCoroutine(UpdateAI());
        }
        else
        {
            StopAllCoroutines();
        }
    }

    IEnumerator UpdateAI()
    {
        while (activeState)
        {
            shotCtrl01.StartShotRoutine();
            // Each of the four waits is a quarter of _shotSpeed, so at level 20 (0.4) a round
            // takes 0.4 seconds, with 0.1 seconds between shots.
            yield return new WaitForSeconds(_shotSpeed/4);
            shotCtrl03.StartShotRoutine();
            yield return new WaitForSeconds(_shotSpeed/4);
            shotCtrl02.StartShotRoutine();
            yield return new WaitForSeconds(_shotSpeed/4);
            shotCtrl04.StartShotRoutine();
            yield return new WaitForSeconds(_shotSpeed/4);
        }
    }
}
