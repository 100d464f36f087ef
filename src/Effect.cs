/*
 * Plays the attached particle system, then after one duration stops it and returns itself to the
 * manager's pool for reuse.
 */
using UnityEngine;

//特效组件 attach到物体上
public class Effect : MonoBehaviour
{
    private ParticleSystem _particle;

    public void Init(ParticleSystem p_particle)
    {
        _particle = p_particle;
        Play();
    }

    public void Play()
    {
        _particle.Play(true);
        Invoke("Recycle", _particle.duration);
    }

    private void Recycle()
    {
        _particle.Stop(true);
        EffectManager.Instance.Recycle(this);
    }
}
