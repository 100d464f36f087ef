// Stand-in for Uni Bullet Hell's UbhBullet: a fired bullet flies along its up direction on scaled time,
// and after the homing delay turns toward its homing target (straight at it when no turn rate is set).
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
    private float _homingAngleSpeed;
    private float _time;

    /// <summary>
    /// Starts the bullet at angle degrees (0 = up, counter-clockwise, as a z rotation). With a homing
    /// target it turns toward it after homingBeginDelay seconds, by homingAngleSpeed degrees a second,
    /// or straight at it when that is 0 or less.
    /// </summary>
    public void Shot(float speed, float angle, Transform homingTarget = null, float homingBeginDelay = 0f, float homingAngleSpeed = 0f)
    {
        _speed = speed;
        SetAngle(angle);
        _homingTarget = homingTarget;
        _homingDelay = homingBeginDelay;
        _homingAngleSpeed = homingAngleSpeed;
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
            if (dx * dx + dy * dy > 0f)
            {
                float targetAngle = System.MathF.Atan2(-dx, dy) * 180f / System.MathF.PI;
                if (_homingAngleSpeed <= 0f) SetAngle(targetAngle);
                else SetAngle(_angle + Mathf.Clamp(DeltaAngle(_angle, targetAngle), -_homingAngleSpeed * dt, _homingAngleSpeed * dt));
            }
            if (_homingAngleSpeed <= 0f)
            {
                transform.position = Vector3.MoveTowards(pos, new Vector3(to.x, to.y, pos.z), step);
                return;
            }
        }
        float rad = _angle * System.MathF.PI / 180f;
        transform.position += new Vector3(-System.MathF.Sin(rad), System.MathF.Cos(rad), 0f) * step;
    }

    /// <summary>Shortest signed turn from one angle to another, in -180..180 degrees.</summary>
    private static float DeltaAngle(float from, float to)
    {
        float d = (to - from) % 360f;
        if (d > 180f) d -= 360f;
        if (d < -180f) d += 360f;
        return d;
    }

    private void SetAngle(float angle)
    {
        _angle = angle;
        transform.eulerAngles = new Vector3(0f, 0f, angle);
    }
}
