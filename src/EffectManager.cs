/*
 * Pools particle effects by resource name: Play reuses a pooled effect for that name or loads a
 * new one under this object, and Recycle returns finished effects. Awake must set Instance before
 * any effect recycles.
 */
using System.Collections.Generic;
using UnityEngine;

//特效管理器
public class EffectManager : MonoBehaviour
{
    private static EffectManager _instance;
    public static EffectManager Instance { get { return _instance; } }
    private GameObject _tempEffectObject;
    private Effect _tempEffect;

    private string _effectPath = "Effect/";
    private Dictionary<string, List<Effect>> _effectPool = new Dictionary<string, List<Effect>>();

    private void Awake()
    {
        _instance = this;
    }

    public void Play(string p_fileName, Vector3 p_pos)
    {
        if (p_fileName == string.Empty)
        {
            return;
        }
        if (_effectPool.ContainsKey(p_fileName) == false || _effectPool[p_fileName].Count <= 0)
        {
            _tempEffectObject = Instantiate(Resources.Load(_effectPath + p_fileName)) as GameObject;
            // Recycle keys the pool by the object's name, so this overrides Unity's "(Clone)"
            // suffix to keep the key equal to the file name.
            _tempEffectObject.name = p_fileName;
            _tempEffectObject.transform.position = p_pos;
            _tempEffectObject.transform.parent = transform;
            _tempEffect = _tempEffectObject.AddComponent<Effect>();
            _tempEffect.Init(_tempEffect.GetComponent<ParticleSystem>());
            _tempEffect = null;
            _tempEffectObject = null;
        }
        else
        {
            // Takes the oldest pooled effect and removes it, so it cannot be handed out twice
            // while playing.
            _tempEffect = _effectPool[p_fileName][0];
            _effectPool[p_fileName].RemoveAt(0);
            _tempEffect.transform.position = p_pos;
            _tempEffect.Play();
            _tempEffect = null;
        }
    }

    public void Recycle(Effect p_effect)
    {
        if (_effectPool.ContainsKey(p_effect.name) == false)
        {
            _effectPool.Add(p_effect.name, new List<Effect>());
        }
        _effectPool[p_effect.name].Add(p_effect);
    }
}
