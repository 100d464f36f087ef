/*
 * Four shot controllers fire as two alternating pairs, and the interval shortens as the selected
 * pool entry's strength level rises. WuQiActive picks the interval, stores the active flag, and
 * restarts or ends the UpdateAI loop.
 */
using System.Collections;
using System.Collections.Generic;
using JalmeDex;
using UnityEngine;

public class QuadPairWeapon : Weapon
{
    public UbhShotCtrl shotCtrl01;
    public UbhShotCtrl shotCtrl02;
    public UbhShotCtrl shotCtrl03;
    public UbhShotCtrl shotCtrl04;

    /// <summary>
    /// This is the time in seconds for one full cycle of both pairs, and each pair waits half of
    /// it.
    /// </summary>
    float _shotSpeed = 0.2f;

    void OnEnable()
    {
    }

    public override void WuQiActive(bool p_active)
    {
        int level = GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_STRENGTH_LV;
        // For example, level 10 takes the >= 8 branch and gives 0.6, so each pair fires 0.3 s
        // after the other.
        if (level >= 32)
        {
            _shotSpeed = 0.2f;
        }
        else if (level >= 24)
        {
            _shotSpeed = 0.3f;
        }
        else if (level >= 16)
        {
            _shotSpeed = 0.4f;
        }
        else if (level >= 8)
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
            // Only the loop ends here, and the controllers are not told to stop.
            StopAllCoroutines();
        }
    }

    IEnumerator UpdateAI()
    {
        while (activeState)
        {
            shotCtrl01.StartShotRoutine();
            shotCtrl02.StartShotRoutine();
            yield return new WaitForSeconds(_shotSpeed / 2f);
            shotCtrl03.StartShotRoutine();
            shotCtrl04.StartShotRoutine();
            yield return new WaitForSeconds(_shotSpeed / 2f);
        }
    }

}
