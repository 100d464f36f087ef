/*
 * Hides its own panel when the assigned close button is clicked, with the listener attached in
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class View_timeLevel : MonoBehaviour {

    public GameObject bt_close;

    void Start()
    {
        UGUIEventListener.Get(bt_close).onPointerClick += ClickCloseCallback;
    }

    void ClickCloseCallback(PointerEventData p_eventData)
    {
        gameObject.SetActive(false);
    }
}
