/*
 * Base for weapons that subclasses switch on and off and that chase a follow target.
 */
using UnityEngine;

public abstract class Weapon : MonoBehaviour 
{

    protected bool activeState;
    public Transform followtarget;
    private float _speed = 50;
    public abstract void WuQiActive(bool p_active);
    protected float _fireCD = 1;
    protected void Update()
    {
        if (followtarget != null)
        {
            // At 60 fps the blend factor is about 0.83; at 50 fps or slower it reaches 1 and the
            // weapon snaps onto the target.
            transform.position = Vector3.Lerp(transform.position, followtarget.position, _speed * Time.deltaTime);
        }
    }
}
