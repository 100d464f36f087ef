/*
 * A sound and a green effect play on disable, but only if the object has not become invisible
 * since it was last enabled.
 */
using System;
using UnityEngine;

public class WuQi008_audio : MonoBehaviour
{
    private bool _visible = true;

    void Start()
    {
        // A renderer is ensured because Unity sends OnBecameInvisible only to objects that have
        // one.
        if (gameObject.GetComponent<MeshRenderer>() == null)
        {
            gameObject.AddComponent<MeshRenderer>();
        }
    }

    void OnEnable()
    {
        // This resets on every enable, so each new lifetime starts as visible.
        _visible = true;

    }
    private void OnBecameInvisible()
    {
        _visible = false;
    }

    void OnDisable()
    {
        if (_visible)
        {
            AudioManager.Instance.Play("Sound_powerCharmboom");
            EffectManager.Instance.Play("PowerupActivateGreen", this.transform.position + new Vector3(UnityEngine.Random.Range(-0.2f, 0.2f), UnityEngine.Random.Range(0f, 0.4f), 0f));
        }
    }

    void Update()
    {

    }

}
