/*
 * Plays a lightning explosion sound and effect when the object is disabled, but only if it has not
 * left every camera's view since it was last enabled.
 */
using UnityEngine;

/**
 * 武器使用音频处理
 **/
public class WuQi009_audio : MonoBehaviour
{
    /** 是否可见*/
    private bool _visible = true;

    /**
     * 开始
     **/
    private void Start()
    {
        // A renderer is added because Unity only sends OnBecameInvisible to objects that have one.
        if (gameObject.GetComponent<MeshRenderer>() == null)
        {
            gameObject.AddComponent<MeshRenderer>();
        }
    }

    /**
    * 开始执行
    */
    private void OnEnable()
    {
        _visible = true;
    }

    /**
    * 当自身对象不在任何摄像机可见范围内时调用
    */
    private void OnBecameInvisible()
    {
        _visible = false;
    }

    /**
    * 当对象处理隐藏状态调用
    **/
    private void OnDisable()
    {
        if (_visible)
        {
            AudioManager.Instance.Play("Sound_LightningExplosion");
            // The effect lands up to 0.2 to either side of the object and 0 to 0.4 above it.
            EffectManager.Instance.Play("LightningExplosionBlue", transform.position + new Vector3(Random.Range(-0.2f, 0.2f), Random.Range(0, 0.4f), 0));
        }
    }

    // Update is called once per frame
    private void Update()
    {
      
    }
}
