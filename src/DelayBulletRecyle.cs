/*
 * Returns a bullet to the pool 0.1 seconds later instead of at once. Get attaches or reuses this
 * component, and the Start coroutine waits, releases the bullet, then removes the component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/*
 * 用于敌人自爆，如果子弹直接回收，能会出现报错……
 */
public class DelayBulletRecyle : MonoBehaviour
{
    private UbhBullet _bullet;

    public void Init(UbhBullet p_bullet)
    {
        _bullet = p_bullet;
    }

    IEnumerator Start()
    {
        // WaitForSeconds uses scaled time, so a paused or slowed game delays the release.
        yield return new WaitForSeconds(0.1f);
        UbhObjectPool.instance.ReleaseBullet(_bullet);
        Destroy(this);
    }

    public static void Get(UbhBullet p_bullet)
    {
        if (p_bullet != null)
        {
            DelayBulletRecyle recyle = p_bullet.gameObject.GetComponent<DelayBulletRecyle>();
            if (recyle == null)
                recyle = p_bullet.gameObject.AddComponent<DelayBulletRecyle>();

            // If Init runs again before the wait ends, the bullet stored last is the one released.
            recyle.Init(p_bullet);
        }
    }
}
