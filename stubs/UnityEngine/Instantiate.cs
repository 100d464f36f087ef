// Stand-in for Unity's Object.Instantiate cloning: copies a whole GameObject hierarchy with a new
// instance of every component, copies their fields the way Unity serializes them and re-points
// references into the source hierarchy at the clone's counterparts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Assembly StubsAssembly = typeof(Object).Assembly;
        static readonly Dictionary<(Type, bool), FieldInfo[]> _fieldCache = new Dictionary<(Type, bool), FieldInfo[]>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static Object Clone(Object original)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> sources = new List<Component>();
            GameObject top = CloneObject(source, null, map, sources);
            top.name = source.name + "(Clone)";
            top._transform._localPosition = source._transform.position;
            top._transform._localEuler = source._transform.WorldEulerRaw();
            foreach (Component c in sources) CopyFields(c, map[c], map, true);

            EngineHost.AddRoot(top);
            if (top.activeInHierarchy) Lifecycle.Activate(top);
            return (Object)map[original];
        }

        static GameObject CloneObject(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> sources)
        {
            GameObject g = new GameObject(src.name, false);
            g._activeSelf = src._activeSelf;
            g.hideFlags = src.hideFlags;
            map[src] = g;
            Transform st = src._transform;
            if (st is RectTransform srt)
            {
                RectTransform rt = g.ReplaceTransform();
                rt.anchoredPosition = srt.anchoredPosition;
                rt.sizeDelta = srt.sizeDelta;
                rt.offsetMin = srt.offsetMin;
                rt.offsetMax = srt.offsetMax;
            }
            Transform t = g._transform;
            t._localPosition = st._localPosition;
            t._localEuler = st._localEuler;
            t._localScale = st._localScale;
            map[st] = t;
            if (parent != null) { t._parent = parent; parent._children.Add(t); }

            foreach (Component sc in src._components)
            {
                if (sc is Transform) continue;
                Component c = (Component)Activator.CreateInstance(sc.GetType(), true);
                g.Attach(c);
                if (sc is Behaviour sb) ((Behaviour)c)._behaviourEnabled = sb._behaviourEnabled;
                c.hideFlags = sc.hideFlags;
                map[sc] = c;
                sources.Add(sc);
            }
            foreach (Transform child in st._children) CloneObject(child._gameObject, t, map, sources);
            return g;
        }

        /// <summary>
        /// Fields declared below the engine base classes. Stand-in (Stubs) types: all instance fields, except
        /// readonly ones on components. Game types: the fields Unity serializes (public or [SerializeField],
        /// not readonly, not [NonSerialized]). Delegates and [NonSerialized] fields are never copied.
        /// </summary>
        static FieldInfo[] FieldsOf(Type type, bool isComponent)
        {
            if (_fieldCache.TryGetValue((type, isComponent), out FieldInfo[] cached)) return cached;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                 && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Flags))
                {
#pragma warning disable SYSLIB0050 // [NonSerialized] is what Unity's serializer looks at
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || typeof(Delegate).IsAssignableFrom(f.FieldType) || IsDelegateCollection(f.FieldType)) continue;
#pragma warning restore SYSLIB0050
                    bool copy = f.DeclaringType.Assembly == StubsAssembly
                        ? !(isComponent && f.IsInitOnly)
                        : !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
                    if (copy) list.Add(f);
                }
            }
            FieldInfo[] fields = list.ToArray();
            _fieldCache[(type, isComponent)] = fields;
            return fields;
        }

        static bool IsDelegateCollection(Type t)
        {
            Type e = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
            return e != null && typeof(Delegate).IsAssignableFrom(e);
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, bool isComponent)
        {
            foreach (FieldInfo f in FieldsOf(src.GetType(), isComponent)) f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            // A null field stays null in the clone; Unity's serializer instead gives a null field
            // of a [Serializable] plain class a new instance.
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            if (value is Delegate) return null;
            Type type = value.GetType();
            if (type.IsArray)
            {
                Array src = (Array)value;
                Type elem = type.GetElementType();
                // A multidimensional array is copied shallowly here, though Unity does not
                // serialize such arrays at all.
                if (elem.IsValueType || elem == typeof(string) || src.Rank != 1) return src.Clone();
                Array copy = Array.CreateInstance(elem, src.Length);
                for (int i = 0; i < src.Length; i++) copy.SetValue(Remap(src.GetValue(i), map), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) copy.Add(Remap(item, map));
                return copy;
            }
            if (type.IsClass && type != typeof(string) && IsDeepCopied(type))
            {
                // The map is shared across the whole clone, so two fields that point at the same
                // plain object get one shared copy and cycles are kept; Unity's default
                // serialization stores each such field by value, so shared references become
                // separate copies.
                if (map.TryGetValue(value, out object done)) return done;
                object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
                map[value] = copy;
                CopyFields(value, copy, map, false);
                return copy;
            }
            // Anything not handled above, such as a Dictionary or a class without [Serializable],
            // is passed on by reference, so the original and the clone share one instance; Unity
            // does not serialize such fields, so its clone keeps what the constructor and field
            // initializers give.
            return value;
        }

        /// <summary>Plain classes deep-copied: the stand-ins' own (e.g. UnityEvent) and [Serializable] ones outside the framework.</summary>
        static bool IsDeepCopied(Type type)
        {
            if (type.Assembly == StubsAssembly) return true;
#pragma warning disable SYSLIB0050 // [Serializable] is what Unity's serializer looks at
            if ((type.Attributes & TypeAttributes.Serializable) == 0) return false;
#pragma warning restore SYSLIB0050
            string asm = type.Assembly.GetName().Name;
            return !(type.Assembly == typeof(object).Assembly || asm.StartsWith("System") || asm.StartsWith("Microsoft")
                     || asm == "netstandard" || asm == "LitJson");
        }
    }
}
