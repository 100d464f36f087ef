/*
 * Plays an AudioSource and returns itself to AudioManager once the clip's length has passed.
 */
using UnityEngine;

public class Sound : MonoBehaviour {
    AudioSource _source;
    public void Init(AudioSource p_source) {
        _source = p_source;
        Play();
    }
    public void Play() {
        if (!_source) {
            return;
        }
        _source.Play();
        Invoke("Recycle", _source.clip.length);
    }
    public void Recycle() {
        // An early Recycle cancels the pending timed one.
        if (IsInvoking("Recycle")) {
            CancelInvoke("Recycle");
        }
        AudioManager.Instance.Recycle(this);
    }
}
