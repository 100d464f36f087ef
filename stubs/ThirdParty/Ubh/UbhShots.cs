// Stand-in for Uni Bullet Hell's shot components UbhBaseShot and UbhHomingShot, plus the project's own
// UbhNwayHomingShot: each Shot() takes bullets from UbhObjectPool at the shot object's position and fires
// them along its up direction (its z rotation).
using UnityEngine;

public class UbhBaseShot : MonoBehaviour
{
    public GameObject m_bulletPrefab;
    public int m_bulletNum = 1;
    public float m_bulletSpeed = 10f;
    /// <summary>Project addition: the localScale given to every bullet this shot fires.</summary>
    public Vector3 bulletSize = Vector3.one;

    /// <summary>Fires m_bulletNum bullets straight along the shot's z rotation, homing on HomingTarget() if any.</summary>
    public virtual void Shot()
    {
        for (int i = 0; i < m_bulletNum; i++) FireBullet(transform.eulerAngles.z, HomingTarget(), 0f);
    }

    protected virtual Transform HomingTarget() { return null; }

    protected UbhBullet FireBullet(float angle, Transform homingTarget, float homingBeginDelay)
    {
        if (m_bulletPrefab == null) return null;
        GameObject go = UbhObjectPool.instance.GetBullet(m_bulletPrefab, transform.position);
        UbhBullet bullet = go.GetComponent<UbhBullet>();
        if (bullet == null) bullet = go.AddComponent<UbhBullet>();
        go.transform.localScale = bulletSize;
        bullet.Shot(m_bulletSpeed, angle, homingTarget, homingBeginDelay);
        return bullet;
    }
}

/// <summary>Bullets home on m_targetTransform from the moment they are fired.</summary>
public class UbhHomingShot : UbhBaseShot
{
    public Transform m_targetTransform;

    protected override Transform HomingTarget() { return m_targetTransform; }
}

/// <summary>
/// Project addition: m_bulletNum bullets over m_wayNum ways m_betweenAngle degrees apart, centred on the
/// shot's z rotation; they fly straight for m_homingBeginDelayTime seconds, then home on m_targetTransform.
/// </summary>
public class UbhNwayHomingShot : UbhBaseShot
{
    public int m_wayNum = 1;
    public float m_betweenAngle = 10f;
    public Transform m_targetTransform;
    public float m_homingBeginDelayTime = 0f;

    public override void Shot()
    {
        int ways = Mathf.Clamp(m_wayNum, 1, int.MaxValue);
        float center = transform.eulerAngles.z;
        for (int i = 0; i < m_bulletNum; i++)
        {
            float angle = center + (i % ways - (ways - 1) / 2f) * m_betweenAngle;
            FireBullet(angle, m_targetTransform, m_homingBeginDelayTime);
        }
    }
}
