// Stand-in for Uni Bullet Hell's UbhBullet: a fired bullet flies along its up direction on scaled time,
// and after the homing delay heads straight at its homing target.
using UnityEngine;

public class UbhBullet : MonoBehaviour
{
    /// <summary>Project addition; Border releases a bullet found from its own collider only while this is 0.</summary>
    public float m_desDistance = 0f;

    private bool _shooting;
    private float _speed;
    private float _angle;
    private Transform _homingTarget;
    private float _homingDelay;
    private float _time;

    /// <summary>
    /// Starts the bullet at angle degrees (0 = up, counter-clockwise, as a z rotation). With a homing
    /// target it turns and flies straight at it after homingBeginDelay seconds.
    /// </summary>
    public void Shot(float speed, float angle, Transform homingTarget, float homingBeginDelay)
    {
        _speed = speed;
        SetAngle(angle);
        _homingTarget = homingTarget;
        _homingDelay = homingBeginDelay;
        _time = 0f;
        _shooting = true;
    }

    public void Stop()
    {
        _shooting = false;
        _homingTarget = null;
    }

    private void Update()
    {
        if (!_shooting) return;
        float dt = Time.deltaTime;
        _time += dt;
        float step = _speed * dt;
        if (_homingTarget != null && _homingTarget.gameObject.activeInHierarchy && _time >= _homingDelay)
        {
            Vector3 pos = transform.position;
            Vector3 to = _homingTarget.position;
            float dx = to.x - pos.x, dy = to.y - pos.y;
            if (dx * dx + dy * dy > 0f) SetAngle(System.MathF.Atan2(-dx, dy) * 180f / System.MathF.PI);
            transform.position = Vector3.MoveTowards(pos, new Vector3(to.x, to.y, pos.z), step);
            return;
        }
        float rad = _angle * System.MathF.PI / 180f;
        transform.position += new Vector3(-System.MathF.Sin(rad), System.MathF.Cos(rad), 0f) * step;
    }

    private void SetAngle(float angle)
    {
        _angle = angle;
        transform.eulerAngles = new Vector3(0f, 0f, angle);
    }
}
