/*
 * Forwards the 2D trigger enter and exit messages of its GameObject to two delegate fields. Get
 * reuses a listener already on the object or adds one, so every caller shares one listener per
 * object.
 */
using UnityEngine;

/// <summary>
/// 把子物体上的 2D 触发回调转给委托，用法同 UGUIEventListener.Get
/// </summary>
public class Trigger2DEventListener : MonoBehaviour
{
    public delegate void Collider2DDelegate(Collider2D p_other);

    // 普通字段而不是 event：调用方既用 = 也用 +=
    public Collider2DDelegate mTriggerEnter;
    public Collider2DDelegate mTriggerExit;

    private void OnTriggerEnter2D(Collider2D p_other)
    {
        // With no handler assigned, the message is simply ignored.
        if (mTriggerEnter != null) { mTriggerEnter(p_other); }
    }

    private void OnTriggerExit2D(Collider2D p_other)
    {
        if (mTriggerExit != null) { mTriggerExit(p_other); }
    }

    /// <summary>
    /// 返回物体上已有的监听器，没有则添加一个
    /// </summary>
    public static Trigger2DEventListener Get(GameObject p_go)
    {
        Trigger2DEventListener listener = p_go.GetComponent<Trigger2DEventListener>();
        if (listener == null) listener = p_go.AddComponent<Trigger2DEventListener>();
        return listener;
    }
}
