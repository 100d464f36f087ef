// Stand-in for Unity's UnityEngine.UI Selectable, Button, Toggle and ToggleGroup: click handling and
// toggle/group state as the game sees it; no visual transitions or navigation.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;

        /// <summary>True when the component is active and enabled and interactable.</summary>
        protected bool IsClickable() { return isActiveAndEnabled && interactable; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsClickable()) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        private bool _isOn;
        private ToggleGroup _group;

        /// <summary>Raises onValueChanged when the value changes; turning on switches off the rest of the group.</summary>
        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value) return;
                _isOn = value;
                // Unlike Unity, the group is notified even while it or the toggle is inactive, and
                // turning a toggle off is never undone, where Unity keeps it on if a group without
                // allowSwitchOff would be left with none on.
                if (_isOn && _group != null) _group.NotifyToggleOn(this);
                onValueChanged.Invoke(_isOn);
            }
        }

        public ToggleGroup group
        {
            get { return _group; }
            set
            {
                if (_group == value) return;
                if (_group != null) _group.UnregisterToggle(this);
                _group = value;
                if (_group != null && isActiveAndEnabled) _group.RegisterToggle(this);
                if (_group != null && _isOn) _group.NotifyToggleOn(this);
            }
        }

        protected virtual void OnEnable() { if (_group != null) _group.RegisterToggle(this); }
        protected virtual void OnDisable() { if (_group != null) _group.UnregisterToggle(this); }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsClickable()) return;
            if (_isOn && _group != null) return;
            isOn = !_isOn;
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        private readonly List<Toggle> _toggles = new List<Toggle>();

        internal void RegisterToggle(Toggle toggle) { if (!_toggles.Contains(toggle)) _toggles.Add(toggle); }
        internal void UnregisterToggle(Toggle toggle) { _toggles.Remove(toggle); }

        /// <summary>Switches off every other registered toggle.</summary>
        internal void NotifyToggleOn(Toggle toggle)
        {
            // Unity throws an ArgumentException when the toggle is not registered in the group;
            // this stub does no such check.
            foreach (Toggle other in _toggles.ToArray())
                if (other != toggle && other != null) other.isOn = false;
        }
    }
}
