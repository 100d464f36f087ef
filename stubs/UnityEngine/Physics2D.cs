// Stand-in for Unity's 2D colliders (Collider2D, BoxCollider2D, CircleCollider2D; Collider is the 3D type,
// never simulated) and the part of the 2D physics step the game uses: trigger detection. Each frame every
// pair of active, enabled colliders on different objects, at least one a trigger, is tested for overlap in
// world space (boxes ignore rotation) and OnTriggerEnter2D / OnTriggerExit2D are sent. No Rigidbody2D needed.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component { }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        internal override void EngineEnable() { TriggerWorld.Add(this); }
        internal override void EngineDisable() { TriggerWorld.Remove(this); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }

    internal static class TriggerWorld
    {
        static readonly List<Collider2D> _colliders = new List<Collider2D>();
        static readonly Dictionary<Collider2D, HashSet<Collider2D>> _touching = new Dictionary<Collider2D, HashSet<Collider2D>>(ReferenceEqualityComparer.Instance);
        static readonly List<(Collider2D, Collider2D)> _pendingExits = new List<(Collider2D, Collider2D)>();

        struct Shape { public bool Box; public Vector2 Center, Half; public float Radius; }

        public static void Add(Collider2D c)
        {
            if (!_touching.ContainsKey(c)) { _colliders.Add(c); _touching[c] = new HashSet<Collider2D>(ReferenceEqualityComparer.Instance); }
        }

        /// <summary>A collider leaving the world ends its contacts; their exits are sent on the next step.</summary>
        public static void Remove(Collider2D c)
        {
            if (!_touching.TryGetValue(c, out HashSet<Collider2D> others)) return;
            foreach (Collider2D o in others) { _touching[o].Remove(c); _pendingExits.Add((c, o)); }
            _touching.Remove(c);
            _colliders.RemoveAt(IndexOf(c));
        }

        static int IndexOf(Collider2D c)
        {
            for (int i = 0; i < _colliders.Count; i++) if (ReferenceEquals(_colliders[i], c)) return i;
            return -1;
        }

        public static void Reset() { _colliders.Clear(); _touching.Clear(); _pendingExits.Clear(); }

        public static void Step()
        {
            List<(Collider2D, Collider2D, bool)> events = new List<(Collider2D, Collider2D, bool)>();
            foreach ((Collider2D a, Collider2D b) in _pendingExits) events.Add((a, b, false));
            _pendingExits.Clear();

            Collider2D[] cs = _colliders.ToArray();
            Shape[] shapes = new Shape[cs.Length];
            for (int i = 0; i < cs.Length; i++) shapes[i] = ShapeOf(cs[i]);
            for (int i = 0; i < cs.Length; i++)
            {
                Collider2D a = cs[i];
                HashSet<Collider2D> touchingA = _touching[a];
                for (int j = i + 1; j < cs.Length; j++)
                {
                    Collider2D b = cs[j];
                    bool overlap = (a.isTrigger || b.isTrigger) && !ReferenceEquals(a._gameObject, b._gameObject) && Overlaps(shapes[i], shapes[j]);
                    bool was = touchingA.Contains(b);
                    if (overlap == was) continue;
                    if (overlap) { touchingA.Add(b); _touching[b].Add(a); }
                    else { touchingA.Remove(b); _touching[b].Remove(a); }
                    events.Add((a, b, overlap));
                }
            }
            foreach ((Collider2D a, Collider2D b, bool enter) in events)
            {
                Send(a, b, enter);
                Send(b, a, enter);
            }
        }

        /// <summary>Sends the message to every enabled MonoBehaviour on self's object, with the other collider.</summary>
        static void Send(Collider2D self, Collider2D other, bool enter)
        {
            GameObject g = self._gameObject;
            if (self._destroyed || g._destroyed || !g.activeInHierarchy) return;
            object[] args = { other };
            foreach (Component c in g._components.ToArray())
            {
                // Disabled MonoBehaviours are skipped here, unlike Unity, which also sends trigger
                // messages to disabled MonoBehaviours so they can enable themselves in response.
                if (!(c is MonoBehaviour mb) || !mb._behaviourEnabled || mb._destroyed) continue;
                EngineHost.SafeInvoke(enter ? mb.Messages.TriggerEnter : mb.Messages.TriggerExit, mb, args);
            }
        }

        static Shape ShapeOf(Collider2D c)
        {
            Transform t = c.transform;
            Vector3 center = t.TransformPoint(c.offset);
            Vector3 scale = t.lossyScale;
            Shape s = new Shape { Center = center };
            if (c is BoxCollider2D box)
            {
                s.Box = true;
                s.Half = new Vector2(Mathf.Abs(box.size.x * scale.x) * 0.5f, Mathf.Abs(box.size.y * scale.y) * 0.5f);
            }
            else if (c is CircleCollider2D circle)
            {
                s.Radius = Mathf.Abs(circle.radius) * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
            }
            return s;
        }

        static bool Overlaps(Shape a, Shape b)
        {
            if (Empty(a) || Empty(b)) return false;   // a collider scaled to nothing touches nothing
            if (a.Box && b.Box)
                return Mathf.Abs(a.Center.x - b.Center.x) < a.Half.x + b.Half.x && Mathf.Abs(a.Center.y - b.Center.y) < a.Half.y + b.Half.y;
            if (!a.Box && !b.Box)
            {
                float r = a.Radius + b.Radius;
                return (a.Center - b.Center).sqrMagnitude < r * r;
            }
            Shape box = a.Box ? a : b, circle = a.Box ? b : a;
            float dx = circle.Center.x - Mathf.Clamp(circle.Center.x, box.Center.x - box.Half.x, box.Center.x + box.Half.x);
            float dy = circle.Center.y - Mathf.Clamp(circle.Center.y, box.Center.y - box.Half.y, box.Center.y + box.Half.y);
            return dx * dx + dy * dy < circle.Radius * circle.Radius;
        }

        static bool Empty(Shape s) { return s.Box ? s.Half.x <= 0f || s.Half.y <= 0f : s.Radius <= 0f; }
    }
}
