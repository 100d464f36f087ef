// Stand-in for Unity's UnityEngine.Behaviour and UnityEngine.MonoBehaviour: the enabled flag with its
// OnEnable/OnDisable messages, the messages found by reflection (Awake, OnEnable, Start, Update,
// OnDisable, OnDestroy, OnTriggerEnter2D, OnTriggerExit2D; any access, declared on the type or a base),
// coroutines and the Invoke family by method name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool _behaviourEnabled = true;
        internal bool _awakeCalled;  // Awake done (the object has been active in the hierarchy)
        internal bool _enableCalled;    // OnEnable delivered and OnDisable not yet

        public bool enabled
        {
            get { return _behaviourEnabled; }
            set
            {
                if (_behaviourEnabled == value) return;
                _behaviourEnabled = value;
                if (!value) Lifecycle.Sleep(this);
                else if (!_destroyed && gameObject.activeInHierarchy) Lifecycle.Wake(this);
            }
        }

        public bool isActiveAndEnabled { get { return _enableCalled; } }

        // Engine hooks, called by Lifecycle; stand-ins of built-in behaviours override them.
        internal virtual void EngineAwake() { }
        internal virtual void EngineEnable() { }
        internal virtual void EngineDisable() { }
        internal virtual void EngineDestroy() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _startCalled;
        internal readonly List<Coroutine> _runningCoroutines = new List<Coroutine>();
        internal MessageTable _messageTable;

        internal MessageTable Messages { get { return _messageTable ?? (_messageTable = MessageTable.For(GetType())); } }

        internal override void EngineAwake()
        {
            EngineHost._behaviours.Add(this);
            EngineHost.SafeInvoke(Messages.Awake, this, null);
        }

        internal override void EngineEnable() { EngineHost.SafeInvoke(Messages.OnEnable, this, null); }
        internal override void EngineDisable() { EngineHost.SafeInvoke(Messages.OnDisable, this, null); }
        internal override void EngineDestroy() { EngineHost.SafeInvoke(Messages.OnDestroy, this, null); }

        internal void RunStart()
        {
            _startCalled = true;
            if (EngineHost.SafeInvoke(Messages.Start, this, null) is IEnumerator routine) StartCoroutine(routine);
        }

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine); }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && ReferenceEquals(routine._owner, this)) Coroutines.Stop(routine);
        }

        /// <summary>Stops only the coroutine running that very iterator object.</summary>
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in _runningCoroutines.ToArray()) if (ReferenceEquals(c._routine, routine)) Coroutines.Stop(c);
        }

        /// <summary>Stops the coroutines started by StartCoroutine(string) with that method name: none here, as
        /// nothing starts one by name (a coroutine started from an IEnumerator is not stopped by its name).</summary>
        public void StopCoroutine(string methodName) { }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in _runningCoroutines.ToArray()) Coroutines.Stop(c);
        }

        public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time, 0f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { EngineHost.CancelInvoke(this, methodName); }
        public bool IsInvoking(string methodName) { return EngineHost.IsInvoking(this, methodName); }
    }

    /// <summary>The engine messages a MonoBehaviour type implements, looked up once per type.</summary>
    internal sealed class MessageTable
    {
        static readonly Dictionary<Type, MessageTable> _tables = new Dictionary<Type, MessageTable>();
        static readonly Dictionary<(Type, string), MethodInfo> _byName = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public MethodInfo Awake, OnEnable, Start, Update, OnDisable, OnDestroy, TriggerEnter, TriggerExit;

        public static MessageTable For(Type type)
        {
            if (_tables.TryGetValue(type, out MessageTable t)) return t;
            t = new MessageTable
            {
                Awake = Find(type, "Awake", null), OnEnable = Find(type, "OnEnable", null), Start = Find(type, "Start", null),
                Update = Find(type, "Update", null), OnDisable = Find(type, "OnDisable", null), OnDestroy = Find(type, "OnDestroy", null),
                TriggerEnter = Find(type, "OnTriggerEnter2D", typeof(Collider2D)), TriggerExit = Find(type, "OnTriggerExit2D", typeof(Collider2D)),
            };
            _tables[type] = t;
            return t;
        }

        /// <summary>The most derived method of that name taking no argument (param null) or one argument of type param.</summary>
        public static MethodInfo Find(Type type, string name, Type param)
        {
            Type[] args = param == null ? Type.EmptyTypes : new[] { param };
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, Flags, null, args, null);
                if (m != null) return m;
            }
            return null;
        }

        /// <summary>A method without parameters, cached (for Invoke).</summary>
        public static MethodInfo FindCached(Type type, string name)
        {
            if (!_byName.TryGetValue((type, name), out MethodInfo m)) _byName[(type, name)] = m = Find(type, name, null);
            return m;
        }

        /// <summary>For SendMessage: a one-parameter method accepting the value, else one without parameters.</summary>
        public static MethodInfo FindForValue(Type type, string name, object value)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo none = null;
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0) none = m;
                    else if (ps.Length == 1 && value != null && ps[0].ParameterType.IsInstanceOfType(value)) return m;
                    else if (ps.Length == 1 && value == null && !ps[0].ParameterType.IsValueType && none == null) none = m;
                }
                if (none != null) return none;
            }
            return null;
        }
    }
}
