/*
 * When the object is disabled, it plays the same sound three times and spawns a bomb effect near
 * its position.
 */
using System;
using UnityEngine;

public class WuQi005_audio : MonoBehaviour
{
    void Start()
    {
    }

    void OnDisable()
    {
        AudioManager.Instance.Play("Sound_Novafire1");
        AudioManager.Instance.Play("Sound_Novafire1");
        AudioManager.Instance.Play("Sound_Novafire1");
        // The offset is random, within ±0.2 on x and 0 to 0.4 upward on y.
        EffectManager.Instance.Play("WuQi005Bomb", this.transform.position + new Vector3(UnityEngine.Random.Range(-0.2f, 0.2f), UnityEngine.Random.Range(0f, 0.4f), 0f));

    }

    void Update()
    {

    }

}
