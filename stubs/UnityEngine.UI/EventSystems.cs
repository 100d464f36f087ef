// Stand-in for Unity's UnityEngine.EventSystems: event data, the pointer handler interfaces, EventTrigger,
// and EventSystemHost, which delivers a click to a GameObject the way the EventSystem does for a tap.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }

    public class AxisEventData : BaseEventData
    {
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    /// <summary>Receives every EventSystem callback; each one is a no-op meant to be overridden.</summary>
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerClick(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnDrop(PointerEventData eventData) { }
        public virtual void OnScroll(PointerEventData eventData) { }
        public virtual void OnUpdateSelected(BaseEventData eventData) { }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }
        public virtual void OnMove(AxisEventData eventData) { }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { }
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        public virtual void OnSubmit(BaseEventData eventData) { }
        public virtual void OnCancel(BaseEventData eventData) { }
    }

    /// <summary>
    /// What the EventSystem does for a tap on a GameObject: pointer-down, pointer-up, then pointer-click, each
    /// sent to the first object from the target up through its parents that has an active-and-enabled
    /// handler for it, and to every such handler on that object.
    /// </summary>
    public static class EventSystemHost
    {
        public static void Click(GameObject target)
        {
            if (target == null || !target.activeInHierarchy) return;
            PointerEventData data = new PointerEventData();
            Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
            Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
            Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
        }

        private static void Send<T>(GameObject target, System.Action<T> call) where T : class, IEventSystemHandler
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                List<T> handlers = new List<T>();
                foreach (T handler in t.gameObject.GetComponents<T>()) if (IsLive(handler)) handlers.Add(handler);
                if (handlers.Count == 0) continue;
                // A handler may switch off the others (or its object), so each is checked again before its call.
                // As Unity's EventSystem does, a handler's exception is logged and the others still run.
                foreach (T handler in handlers)
                {
                    if (!IsLive(handler)) continue;
                    try { call(handler); }
                    catch (System.Exception e) { EngineHost.LogException(e); }
                }
                return;
            }
        }

        private static bool IsLive(object handler)
        {
            Behaviour b = handler as Behaviour;
            return b != null && b.isActiveAndEnabled;
        }
    }
}
