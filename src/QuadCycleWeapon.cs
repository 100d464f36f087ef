/*
 * Four shot controllers fire in a fixed rotation while the weapon is active, with bullet size
 * scaled by the strength level of the selected pool entry in the game data. WuQiActive sets the
 * size, stores the active flag, and either starts the UpdateAI coroutine or stops it along with
 * every controller. UpdateAI checks the flag only once per full rotation, so StopAllCoroutines is
 * what ends it in the middle of a wait.
 */
using System.Collections;
using System.Collections.Generic;
using JalmeDex;
using UnityEngine;

public class QuadCycleWeapon : Weapon
{
    public UbhShotCtrl shotCtrl01;
    public UbhShotCtrl shotCtrl02;
    public UbhShotCtrl shotCtrl03;
    public UbhShotCtrl shotCtrl04;

    string NAME_ANIMATOR_ACTIVE = "m_created";
    void OnEnable()
    {
    }

    public override void WuQiActive(bool p_active)
    {
        int level = GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_STRENGTH_LV;
        float scale = 1.0f;
        // The level maps to a scale in steps of 8. For example, level 20 takes the >= 16 branch
        // and gives 0.8, anything below 8 gives 0.6, and 32 or more keeps full size.
        if (level >= 32)
        {
            scale = 1.0f;
        }
        else if (level >= 24)
        {
            scale = 0.9f;
        }
        else if (level >= 16)
        {
            scale = 0.8f;
        }
        else if (level >= 8)
        {
            scale = 0.7f;
        }
        else
        {
            scale = 0.6f;
        }
        // Only the first entry of each m_shotList is resized, so each list must have at least one
        // entry.
        shotCtrl01.m_shotList[0].m_shotObj.bulletSize = new Vector3(scale, scale, scale);
        shotCtrl02.m_shotList[0].m_shotObj.bulletSize = new Vector3(scale, scale, scale);
        shotCtrl03.m_shotList[0].m_shotObj.bulletSize = new Vector3(scale, scale, scale);
        shotCtrl04.m_shotList[0].m_shotObj.bulletSize = new Vector3(scale, scale, scale);

        activeState = p_active;
        if (p_active)
        {
            shotCtrl01.m_shotList[0].m_shotObj.m_bulletPrefab.transform.localScale = Vector3.one;
            // Stopping first keeps a second UpdateAI loop from running alongside the first when
            // the weapon is activated twice.
            StopAllCoroutines();
            StartCoroutine(UpdateAI());

        }
        else
        {
            StopAllCoroutines();
            // Besides ending the loop, each controller's own shot routine is stopped.
            shotCtrl01.StopShotRoutine();
            shotCtrl02.StopShotRoutine();
            shotCtrl03.StopShotRoutine();
            shotCtrl04.StopShotRoutine();
        }
    }

    IEnumerator UpdateAI()
    {
        while (activeState)
        {
            // The firing order is 1, 3, 2, 4, each 1.5 s apart, so one full rotation takes 6 s.
            shotCtrl01.StartShotRoutine();
            yield return new WaitForSeconds(1.5f);
            shotCtrl03.StartShotRoutine();
            yield return new WaitForSeconds(1.5f);
            shotCtrl02.StartShotRoutine();
            yield return new WaitForSeconds(1.5f);
            shotCtrl04.StartShotRoutine();
            yield return new WaitForSeconds(1.5f);
        }
    }
}
