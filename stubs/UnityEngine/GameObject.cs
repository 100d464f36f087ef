// Stand-in for Unity's UnityEngine.GameObject and UnityEngine.Component: objects in a transform
// hierarchy holding components, with activation (SetActive, activeSelf, activeInHierarchy) that sends
// the lifecycle messages, component lookup, AddComponent and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal Transform _transform;
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _isAsset;      // registered prefab root: never active, never in the scene
        internal bool _dontDestroy;  // root kept across scene loads

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool addToScene)
        {
            base.name = name;
            _transform = new Transform();
            Attach(_transform);
            if (addToScene) EngineHost.AddRoot(this);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = _transform; t != null; t = t._parent)
                {
                    GameObject g = t._gameObject;
                    if (!g._activeSelf || g._isAsset) return false;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value || _destroyed) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            bool now = activeInHierarchy;
            if (was == now) return;
            if (now) Lifecycle.Activate(this); else Lifecycle.Deactivate(this);
        }

        internal void Attach(Component c)
        {
            c._gameObject = this;
            _components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return _transform;
            if (componentType == typeof(RectTransform)) return _transform as RectTransform ?? ReplaceTransform();
            // [RequireComponent] attributes on the new type are not read here, so no required
            // components are added with it; Unity adds the required components first.
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (c is Behaviour b && activeInHierarchy) Lifecycle.Wake(b);
            return c;
        }

        /// <summary>Puts a RectTransform in place of the Transform (same parent, children, sibling index and local values).</summary>
        internal RectTransform ReplaceTransform()
        {
            Transform old = _transform;
            RectTransform rt = new RectTransform();
            rt._gameObject = this;
            rt._localPosition = old._localPosition;
            rt._localEuler = old._localEuler;
            rt._localScale = old._localScale;
            rt._parent = old._parent;
            if (old._parent != null) old._parent._children[old._parent._children.IndexOf(old)] = rt;
            rt._children.AddRange(old._children);
            foreach (Transform child in rt._children) child._parent = rt;
            old._children.Clear();
            old._parent = null;
            _components[_components.IndexOf(old)] = rt;
            _transform = rt;
            old._destroyed = true;
            return rt;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in _components) if (c is T t) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in _components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in _components) if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return FindInChildren<T>(this, includeInactive);
        }

        static T FindInChildren<T>(GameObject g, bool includeInactive)
        {
            if (!includeInactive && !g.activeInHierarchy) return default(T);
            T found = g.GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in g._transform._children)
            {
                found = FindInChildren<T>(child._gameObject, includeInactive);
                if (found != null) return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            CollectInChildren(this, includeInactive, list);
            return list.ToArray();
        }

        static void CollectInChildren<T>(GameObject g, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            foreach (Component c in g._components) if (c is T t) list.Add(t);
            foreach (Transform child in g._transform._children) CollectInChildren(child._gameObject, includeInactive, list);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = _transform; t != null; t = t._parent)
            {
                if (!t._gameObject.activeInHierarchy) continue;
                T found = t._gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>Calls the method of that name (any access) on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component c in _components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c._destroyed) continue;
                MethodInfo m = MessageTable.FindForValue(c.GetType(), methodName, value);
                if (m == null) continue;
                received = true;
                EngineHost.SafeInvoke(m, mb, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject._transform; } }

        internal override string GetName() { return _gameObject != null ? _gameObject.name : base.GetName(); }
        internal override void SetName(string value) { if (_gameObject != null) _gameObject.name = value; else base.SetName(value); }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }
    }
}
