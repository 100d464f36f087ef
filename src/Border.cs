/*
 * Returns bullets to the pool when their collider enters this trigger. Bullets are matched by
 * object name, and the owning UbhBullet is searched for upward, first from the parent, then from
 * the object itself.
 */
using UnityEngine;

public class Border : MonoBehaviour
{
    private Transform _tempColliderTransform;

    private void OnTriggerEnter2D(Collider2D c)
    {
        _tempColliderTransform = c.transform;

        string name = _tempColliderTransform.name;
        if (name.Contains("EnemyBullet") || name.Contains("PlayerBullet"))
        {
            UbhBullet bullet = _tempColliderTransform.parent.GetComponentInParent<UbhBullet>();
            if (bullet != null)
            {
                // A bullet found through the parent search is released with no further check.
                UbhObjectPool.instance.ReleaseBullet(bullet);
            }
            else if ((bullet = _tempColliderTransform.GetComponentInParent<UbhBullet>()) != null)
            {
                // A bullet found only from the object itself is released only when m_desDistance
                // is 0.
                if (bullet.m_desDistance == 0)
                    UbhObjectPool.instance.ReleaseBullet(bullet);
            }
        }

        _tempColliderTransform = null;
    }
}
