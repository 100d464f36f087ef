/*
 * Drives a weapon that fires its four shot controllers in two alternating pairs, left and right
 * and then up and down. Each pair's animators have their flag cleared before the pair fires and
 * set again after it. WuQiActive first sizes the bullets from the current strength level, then
 * starts or stops the firing loop.
 */
using UnityEngine;
using System.Collections;

public class WuQi001 : Weapon {
    public Animator animatorLeft;
    public Animator animatorRight;
    public Animator animatorUp;
    public Animator animatorDown;

    public UbhShotCtrl shotCtrl01;
    public UbhShotCtrl shotCtrl02;
    public UbhShotCtrl shotCtrl03;
    public UbhShotCtrl shotCtrl04;

    private string NAME_ANIMATOR_ACTIVE = "m_created";

    void OnEnable() {

    }

    public override void WuQiActive(bool p_active)
    {
        // The level is that of the FUWUQI_POOL entry chosen by FUWUQI_ID, and bullet size is set
        // only here, so a later level change shows only after the next call.
        int g_strengthLV = GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_STRENGTH_LV;
        float g_Scale = 1.0f;
        // Thresholds step every 8 levels; level 20, for example, passes 16 but not 24 and gives
        // scale 0.8.
        if (g_strengthLV >= 32)
        {
            g_Scale = 1.0f;
        }
        else if (g_strengthLV >= 24)
        {
            g_Scale = 0.9f;
        }
        else if (g_strengthLV >= 16)
        {
            g_Scale = 0.8f;
        }
        else if (g_strengthLV >= 8)
        {
            g_Scale = 0.6f;
        }
        else
        {
            g_Scale = 0.4f;
        }
        // Only the first shot entry of each controller is resized.
        shotCtrl01.m_shotList[0].m_shotObj.bulletSize = new Vector3(g_Scale, g_Scale, g_Scale);
        shotCtrl02.m_shotList[0].m_shotObj.bulletSize = new Vector3(g_Scale, g_Scale, g_Scale);
        shotCtrl03.m_shotList[0].m_shotObj.bulletSize = new Vector3(g_Scale, g_Scale, g_Scale);
        shotCtrl04.m_shotList[0].m_shotObj.bulletSize = new Vector3(g_Scale, g_Scale, g_Scale);
        activeState = p_active;
        if (p_active)
        {
            // Stops any running loop first, as WuQi002 does, so activating twice runs one loop.
            StopAllCoroutines();
            StartCoroutine(UpdateAI());
        }
        else
        {
            StopAllCoroutines();
        }
    }
	
    /// <summary>
    /// One pass waits 0.02, 1.5 and 1.5 seconds for each pair, 6.04 seconds in all. The loop
    /// condition is checked once per pass, but WuQiActive(false) ends the loop at once through
    /// StopAllCoroutines.
    /// </summary>
    IEnumerator UpdateAI() {
        while (activeState)
        {
            animatorLeft.SetBool(NAME_ANIMATOR_ACTIVE, false);
            animatorRight.SetBool(NAME_ANIMATOR_ACTIVE, false);
            yield return new WaitForSeconds(0.02f);
            shotCtrl01.StartShotRoutine();
            shotCtrl02.StartShotRoutine();
            yield return new WaitForSeconds(1.5f);
            animatorLeft.SetBool(NAME_ANIMATOR_ACTIVE, true);
            animatorRight.SetBool(NAME_ANIMATOR_ACTIVE, true);
            yield return new WaitForSeconds(1.5f);

            animatorUp.SetBool(NAME_ANIMATOR_ACTIVE, false);
            animatorDown.SetBool(NAME_ANIMATOR_ACTIVE, false);
            yield return new WaitForSeconds(0.02f);
            shotCtrl03.StartShotRoutine();
            shotCtrl04.StartShotRoutine();
            yield return new WaitForSeconds(1.5f);
            animatorUp.SetBool(NAME_ANIMATOR_ACTIVE, true);
            animatorDown.SetBool(NAME_ANIMATOR_ACTIVE, true);
            yield return new WaitForSeconds(1.5f);
        }
    }
}
