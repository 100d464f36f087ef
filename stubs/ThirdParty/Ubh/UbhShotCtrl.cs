// Stand-in for Uni Bullet Hell's UbhShotCtrl: a coroutine fires each shot of m_shotList in turn, waiting
// each one's m_afterDelay, over and over while m_loop is set.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UbhShotCtrl : MonoBehaviour
{
    [System.Serializable]
    public class ShotInfo
    {
        public UbhBaseShot m_shotObj;
        public float m_afterDelay;
    }

    public bool m_loop = true;
    public List<ShotInfo> m_shotList = new List<ShotInfo>();
    private Coroutine _routine;

    /// <summary>Starts the shot routine, replacing one already running on this controller.</summary>
    public void StartShotRoutine()
    {
        StopShotRoutine();
        if (m_shotList == null || m_shotList.Count == 0) return;
        _routine = StartCoroutine(ShotRoutine());
    }

    public void StopShotRoutine()
    {
        if (_routine != null) StopCoroutine(_routine);
        _routine = null;
    }

    private IEnumerator ShotRoutine()
    {
        do
        {
            bool waited = false;
            foreach (ShotInfo info in m_shotList.ToArray())
            {
                if (info == null) continue;
                if (info.m_shotObj != null) info.m_shotObj.Shot();
                if (info.m_afterDelay > 0f)
                {
                    waited = true;
                    yield return new WaitForSeconds(info.m_afterDelay);
                }
            }
            // A loop whose delays are all zero still fires only once a frame.
            if (m_loop && !waited) yield return null;
        }
        while (m_loop);
        _routine = null;
    }
}
