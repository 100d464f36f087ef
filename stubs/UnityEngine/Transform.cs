// Stand-in for Unity's UnityEngine.Transform and RectTransform (and the Space enum): a 2D transform
// hierarchy. Rotation is composed about Z only (x/y euler values are kept but do not turn anything);
// world position = parent.TransformPoint(localPosition). RectTransform only stores its UI values.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    public class Transform : Component, IEnumerable
    {
        internal Vector3 _localPosition;
        internal Vector3 _localEuler;
        internal Vector3 _localScale = Vector3.one;
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        internal Transform() { }

        public Transform parent { get { return _parent; } set { SetParent(value, true); } }
        public int childCount { get { return _children.Count; } }
        public Transform GetChild(int index) { return _children[index]; }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (ReferenceEquals(newParent, _parent) || _destroyed) return;
            for (Transform t = newParent; t != null; t = t._parent)
            {
                if (ReferenceEquals(t, this)) { Debug.LogError("SetParent: a transform can't be parented to itself or a child"); return; }
            }
            Vector3 worldPos = position, worldEuler = WorldEulerRaw(), worldScale = lossyScale;
            GameObject go = gameObject;
            bool wasActive = go.activeInHierarchy;
            if (_parent != null) _parent._children.Remove(this); else EngineHost.RemoveRoot(go);
            _parent = newParent;
            if (newParent != null) newParent._children.Add(this); else EngineHost.AddRoot(go);
            if (worldPositionStays)
            {
                position = worldPos;
                _localEuler = newParent == null ? worldEuler : worldEuler - newParent.WorldEulerRaw();
                Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
                _localScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
            }
            bool nowActive = go.activeInHierarchy;
            if (wasActive != nowActive) { if (nowActive) Lifecycle.Activate(go); else Lifecycle.Deactivate(go); }
        }

        /// <summary>Direct child by name; "a/b" walks a path of children.</summary>
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                Transform found = null;
                foreach (Transform child in current._children)
                {
                    if (child._gameObject.name == part) { found = child; break; }
                }
                if (found == null) return null;
                current = found;
            }
            return current;
        }

        public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
        public Vector3 localEulerAngles { get { return Normalize(_localEuler); } set { _localEuler = value; } }

        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Vector3 eulerAngles
        {
            get { return Normalize(WorldEulerRaw()); }
            set { _localEuler = _parent == null ? value : value - _parent.WorldEulerRaw(); }
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = _localScale;
                for (Transform t = _parent; t != null; t = t._parent)
                    s = new Vector3(s.x * t._localScale.x, s.y * t._localScale.y, s.z * t._localScale.z);
                return s;
            }
        }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            if (relativeTo == Space.Self) translation = RotateZ(translation, WorldEulerRaw().z);
            position = position + translation;
        }

        public void Rotate(Vector3 eulers) { _localEuler = _localEuler + eulers; }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 scaled = new Vector3(p.x * _localScale.x, p.y * _localScale.y, p.z * _localScale.z);
            Vector3 q = _localPosition + RotateZ(scaled, _localEuler.z);
            return _parent == null ? q : _parent.TransformPoint(q);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            if (_parent != null) p = _parent.InverseTransformPoint(p);
            Vector3 r = RotateZ(p - _localPosition, -_localEuler.z);
            return new Vector3(Div(r.x, _localScale.x), Div(r.y, _localScale.y), Div(r.z, _localScale.z));
        }

        internal Vector3 WorldEulerRaw()
        {
            Vector3 e = _localEuler;
            for (Transform t = _parent; t != null; t = t._parent) e = e + t._localEuler;
            return e;
        }

        internal static Vector3 RotateZ(Vector3 v, float degrees)
        {
            if (degrees == 0f) return v;
            float rad = degrees * Mathf.Deg2Rad, c = Mathf.Cos(rad), s = Mathf.Sin(rad);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
        static float Wrap(float a) { a %= 360f; return a < 0f ? a + 360f : a; }
        static Vector3 Normalize(Vector3 e) { return new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z)); }
    }

    /// <summary>UI transform: its values are plain state (no layout is done).</summary>
    public sealed class RectTransform : Transform
    {
        internal RectTransform() { }

        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        /// <summary>
        /// offsetMin and offsetMax are stored apart from anchoredPosition and sizeDelta here, so
        /// setting one leaves the others unchanged, whereas in Unity these values are computed from
        /// one another.
        /// </summary>
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
    }
}
