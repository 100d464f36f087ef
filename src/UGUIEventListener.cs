/*
 * Forwards each EventSystem callback that EventTrigger receives to a matching public delegate
 * field, so code attaches handlers by assigning delegates rather than configuring trigger entries.
 * Each override invokes its delegate only when one is assigned, so unassigned events do nothing.
 * Since no override calls base, entries in EventTrigger's own triggers list are not run. Get
 * returns the listener already on a GameObject or adds one, so repeated calls share one component.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UGUIEventListener : EventTrigger
{
	/// <summary>
	/// Pointer callbacks use the PointerEventData signature; selection, navigation and submit
	/// callbacks use the base type.
	/// </summary>
	public delegate void PointEventDataDelegate(PointerEventData p_eventData);
	public delegate void BaseEventDataDelegate(BaseEventData p_eventData);

	/// <summary>
	/// These are multicast delegates: assigning with = replaces earlier handlers, while += adds to
	/// them.
	/// </summary>
	public PointEventDataDelegate onPointerEnter;
	public PointEventDataDelegate onPointerExit;
	public PointEventDataDelegate onPointerDown;
	public PointEventDataDelegate onPointerUp;
	public PointEventDataDelegate onPointerClick;
	public PointEventDataDelegate onDrag;
	public PointEventDataDelegate onDrop;
	public PointEventDataDelegate onScroll;
	public BaseEventDataDelegate onUpdateSelected;
	public BaseEventDataDelegate onSelect;
	public BaseEventDataDelegate onDeselect;
	public BaseEventDataDelegate onMove;
	public PointEventDataDelegate onInitializePotentialDrag;
	public PointEventDataDelegate onBeginDrag;
	public PointEventDataDelegate onEndDrag;
	public BaseEventDataDelegate onSubmit;
	public BaseEventDataDelegate onCancel;

    /// <summary>
    /// Raised on every click after onPointerClick, even when no delegate is assigned; being a
    /// serialized UnityEvent, it can also take listeners set in the Inspector.
    /// </summary>
    public UnityEngine.Events.UnityEvent onPointerClickNoParameter = new UnityEngine.Events.UnityEvent();

    override public void OnPointerEnter(PointerEventData p_eventData) { if (onPointerEnter != null) { onPointerEnter(p_eventData); } }
	override public void OnPointerExit(PointerEventData p_eventData) { if (onPointerExit != null) { onPointerExit(p_eventData); } }
	override public void OnPointerDown(PointerEventData p_eventData) { if (onPointerDown != null) { onPointerDown(p_eventData); } }
	override public void OnPointerUp(PointerEventData p_eventData) { if (onPointerUp != null) { onPointerUp(p_eventData); } }
	override public void OnPointerClick(PointerEventData p_eventData) 
    { 
        if (onPointerClick != null) { onPointerClick(p_eventData); }
        onPointerClickNoParameter.Invoke();
    }
	override public void OnDrag(PointerEventData p_eventData) { if (onDrag != null) { onDrag(p_eventData); } }
	override public void OnDrop(PointerEventData p_eventData) { if (onDrop != null) { onDrop(p_eventData); } }
	override public void OnScroll(PointerEventData p_eventData) { if (onScroll != null) { onScroll(p_eventData); } }
	override public void OnUpdateSelected(BaseEventData p_eventData) { if (onUpdateSelected != null) { onUpdateSelected(p_eventData); } }
	override public void OnSelect(BaseEventData p_eventData) { if (onSelect != null) { onSelect(p_eventData); } }
	override public void OnDeselect(BaseEventData p_eventData) { if (onDeselect != null) { onDeselect(p_eventData); } }
	/// <summary>
	/// The AxisEventData is passed through as BaseEventData, so handlers must cast it to read the
	/// move direction.
	/// </summary>
	override public void OnMove(AxisEventData p_eventData) { if (onMove != null) { onMove(p_eventData); } }
	override public void OnInitializePotentialDrag(PointerEventData p_eventData) { if (onInitializePotentialDrag != null) { onInitializePotentialDrag(p_eventData); } }
	override public void OnBeginDrag(PointerEventData p_eventData) { if (onBeginDrag != null) { onBeginDrag(p_eventData); } }
	override public void OnEndDrag(PointerEventData p_eventData) { if (onEndDrag != null) { onEndDrag(p_eventData); } }
	override public void OnSubmit(BaseEventData p_eventData) { if (onSubmit != null) { onSubmit(p_eventData); } }
	override public void OnCancel(BaseEventData p_eventData) { if (onCancel != null) { onCancel(p_eventData); } }

	/// <summary>
	/// Reuses an existing listener so handlers set elsewhere on the same object are kept rather
	/// than split across components.
	/// </summary>
	static public UGUIEventListener Get(GameObject go)
	{
		UGUIEventListener listener = go.GetComponent<UGUIEventListener>();
		if (listener == null) listener = go.AddComponent<UGUIEventListener>();
		return listener;
	}
}
