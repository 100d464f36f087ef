// Stand-in for the Unity engine's player loop and scene bookkeeping, driven by the console host:
// EngineHost runs one frame per Step (Start, Update, coroutines, Invoke, triggers, deferred Destroy,
// scene loads), registers prefabs and scene builders, and feeds input. Lifecycle sends the activation,
// enable and destroy messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> _roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        internal static readonly List<Camera> _cameras = new List<Camera>();
        static readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        static readonly List<InvokeEntry> _invokes = new List<InvokeEntry>();
        static readonly List<Object> _destroyQueue = new List<Object>();
        static readonly List<AsyncOperation> _sceneLoads = new List<AsyncOperation>();

        sealed class InvokeEntry
        {
            public MonoBehaviour Target;
            public string Method;
            public MethodInfo Info;
            public double Time;
            public float Repeat;
            public bool Dead;
        }

        public static bool QuitRequested { get; set; }

        /// <summary>One frame of dt seconds (unscaled).</summary>
        public static void Step(float dt)
        {
            Time.Advance(dt);
            Input.BeginFrame();
            RunStarts();
            RunUpdates();
            Coroutines.ResumeAll();
            Animator.StepAll();
            RunInvokes();
            TriggerWorld.Step();
            ProcessDestroyQueue();
            ProcessSceneLoads();
            _behaviours.RemoveAll(b => b._destroyed);
            Input.EndFrame();
        }

        static void RunStarts()
        {
            // Behaviours woken by a Start get their own Start in the same frame.
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour b in _behaviours.ToArray())
                {
                    if (b._startCalled || !b._enableCalled || b._destroyed) continue;
                    any = true;
                    b.RunStart();
                }
                if (!any) break;
            }
        }

        static void RunUpdates()
        {
            foreach (MonoBehaviour b in _behaviours.ToArray())
            {
                if (!b._startCalled || !b._enableCalled || b._destroyed) continue;
                MethodInfo update = b.Messages.Update;
                if (update != null) SafeInvoke(update, b, null);
            }
        }

        // ---- Invoke family ----

        internal static void AddInvoke(MonoBehaviour target, string methodName, float time, float repeat)
        {
            MethodInfo m = MessageTable.FindCached(target.GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            _invokes.Add(new InvokeEntry { Target = target, Method = methodName, Info = m, Time = Time._time + time, Repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string methodName)
        {
            foreach (InvokeEntry e in _invokes)
                if (ReferenceEquals(e.Target, target) && e.Method == methodName) e.Dead = true;
        }

        internal static bool IsInvoking(MonoBehaviour target, string methodName)
        {
            foreach (InvokeEntry e in _invokes)
                if (!e.Dead && ReferenceEquals(e.Target, target) && e.Method == methodName) return true;
            return false;
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in _invokes.ToArray())
            {
                if (e.Dead) continue;
                if (e.Target._destroyed) { e.Dead = true; continue; }
                if (Time._time + Time.Epsilon < e.Time) continue;
                if (e.Repeat > 0f) e.Time += e.Repeat; else e.Dead = true;
                SafeInvoke(e.Info, e.Target, null);
            }
            _invokes.RemoveAll(e => e.Dead);
        }

        // ---- Destroy ----

        internal static void QueueDestroy(Object obj)
        {
            if (Object.IsNull(obj)) return;
            GameObject g = obj as GameObject ?? (obj as Component)?.gameObject;
            if (g != null && IsAsset(g)) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
            _destroyQueue.Add(obj);
        }

        static bool IsAsset(GameObject g)
        {
            Transform t = g._transform;
            while (t._parent != null) t = t._parent;
            return t._gameObject._isAsset;
        }

        static void ProcessDestroyQueue()
        {
            for (int pass = 0; pass < 10 && _destroyQueue.Count > 0; pass++)
            {
                Object[] batch = _destroyQueue.ToArray();
                _destroyQueue.Clear();
                foreach (Object o in batch)
                {
                    if (Object.IsNull(o)) continue;
                    if (o is GameObject g) Lifecycle.DestroyGameObject(g);
                    else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
                    else if (o is Component c) Lifecycle.DestroyComponent(c);
                    else o._destroyed = true;
                }
            }
        }

        // ---- Scene, prefabs ----

        internal static void AddRoot(GameObject g) { _roots.Add(g); }
        internal static void RemoveRoot(GameObject g) { _roots.Remove(g); }

        /// <summary>All live scene objects (roots and descendants, active or not) in hierarchy order; no prefab assets.</summary>
        public static IEnumerable<GameObject> SceneObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in _roots) Lifecycle.CollectAll(root, list);
            return list;
        }

        /// <summary>
        /// Makes root (built under an inactive root) the prefab asset at path: it leaves the scene, gets activeSelf
        /// true silently and never receives messages. Resources.Load(path) returns it.
        /// </summary>
        public static void RegisterPrefab(string path, GameObject root)
        {
            if (root._transform._parent != null) root._transform.SetParent(null, true);
            if (root.activeInHierarchy) Lifecycle.Deactivate(root);
            _roots.Remove(root);
            root._isAsset = true;
            root._activeSelf = true;
            _prefabs[path] = root;
        }

        internal static GameObject FindPrefab(string path)
        {
            _prefabs.TryGetValue(path, out GameObject g);
            return g;
        }

        public static void RegisterScene(string name, Action build) { _scenes[name] = build; }

        /// <summary>Loads a registered scene at once: destroys the scene objects not kept by DontDestroyOnLoad, then runs its builder.</summary>
        static void LoadScene(string name)
        {
            foreach (GameObject root in _roots.ToArray()) if (!root._dontDestroy) Lifecycle.DestroyGameObject(root);
            _scenes[name]();
        }

        internal static AsyncOperation BeginSceneLoad(string name)
        {
            if (!_scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
                return null;
            }
            AsyncOperation op = new AsyncOperation { _sceneName = name };
            _sceneLoads.Add(op);
            return op;
        }

        static void ProcessSceneLoads()
        {
            foreach (AsyncOperation op in _sceneLoads.ToArray())
            {
                // Progress climbs by a fixed 0.02 per Step, so a load needs roughly 45 Steps to
                // reach 0.9, and the scene is built in a later Step once allowSceneActivation is
                // set; in Unity, progress follows the real loading work rather than a frame count.
                if (op.progress < 0.9f) { op.progress = Mathf.Min(0.9f, op.progress + 0.02f); continue; }
                if (!op.allowSceneActivation) continue;
                _sceneLoads.Remove(op);
                try { LoadScene(op._sceneName); }
                catch (Exception e) { LogException(e); }
                op.progress = 1f;
                op.isDone = true;
            }
        }

        // ---- Input ----

        /// <summary>Mouse/touch state; press and release edges come from the changes between frames.</summary>
        public static void SetMouse(bool down, Vector3 screenPos) { Input.SetMouse(down, screenPos); }

        /// <summary>GetKeyDown(k) is true during the next Step only.</summary>
        public static void PressKey(KeyCode k) { Input._keysPending.Add(k); }

        // ---- Reset, errors ----

        /// <summary>Destroys everything and forgets prefabs, scenes, invokes and coroutines; resets time, input, quit flag and the random seed.</summary>
        public static void Reset()
        {
            foreach (GameObject root in _roots.ToArray()) Lifecycle.DestroyGameObject(root);
            foreach (GameObject prefab in _prefabs.Values)
            {
                List<GameObject> all = new List<GameObject>();
                Lifecycle.CollectAll(prefab, all);
                Lifecycle.MarkDestroyed(all);
            }
            _roots.Clear();
            _behaviours.Clear();
            _cameras.Clear();
            Animator._playing.Clear();
            _prefabs.Clear();
            _scenes.Clear();
            _invokes.Clear();
            _destroyQueue.Clear();
            _sceneLoads.Clear();
            Coroutines._all.Clear();
            TriggerWorld.Reset();
            Resources.ResetCache();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Forget();
            AndroidJavaObject.ResetActivity();
            Application.systemLanguage = SystemLanguage.English;
            Random.InitState(Environment.TickCount);
            QuitRequested = false;
        }

        /// <summary>Calls game code; an exception is printed to stderr (as Unity's console does) and swallowed.</summary>
        internal static object SafeInvoke(MethodInfo m, object target, object[] args)
        {
            if (m == null) return null;
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { LogException(e); return null; }
        }

        internal static void LogException(Exception e) { Console.Error.WriteLine(e.ToString()); }
    }

    /// <summary>Awake/OnEnable/OnDisable/OnDestroy delivery on activation changes and destruction.</summary>
    internal static class Lifecycle
    {
        public static void Wake(Behaviour b)
        {
            if (b._destroyed) return;
            if (!b._awakeCalled) { b._awakeCalled = true; b.EngineAwake(); }
            if (b._behaviourEnabled && !b._enableCalled && b.gameObject.activeInHierarchy)
            {
                b._enableCalled = true;
                b.EngineEnable();
            }
        }

        public static void Sleep(Behaviour b)
        {
            if (!b._enableCalled) return;
            b._enableCalled = false;
            b.EngineDisable();
        }

        /// <summary>The object and its descendants whose own active flag is set.</summary>
        static void CollectActive(GameObject g, List<GameObject> list)
        {
            list.Add(g);
            foreach (Transform child in g._transform._children)
                if (child._gameObject._activeSelf) CollectActive(child._gameObject, list);
        }

        public static void CollectAll(GameObject g, List<GameObject> list)
        {
            list.Add(g);
            foreach (Transform child in g._transform._children) CollectAll(child._gameObject, list);
        }

        /// <summary>root has just become active in the hierarchy: Awake (first time) and OnEnable, object by object.</summary>
        public static void Activate(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            CollectActive(root, list);
            foreach (GameObject g in list)
            {
                foreach (Component c in g._components.ToArray())
                {
                    if (g._destroyed || !g.activeInHierarchy) break;
                    if (c is Behaviour b) Wake(b);
                }
            }
        }

        /// <summary>root has just become inactive in the hierarchy: OnDisable, and its coroutines stop.</summary>
        public static void Deactivate(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            CollectActive(root, list);
            foreach (GameObject g in list) SleepAll(g);
        }

        static void SleepAll(GameObject g)
        {
            foreach (Component c in g._components.ToArray())
                if (c is Behaviour b) SleepAndStop(b);
        }

        /// <summary>OnDisable, and the behaviour's coroutines stop.</summary>
        static void SleepAndStop(Behaviour b)
        {
            Sleep(b);
            if (b is MonoBehaviour m) m.StopAllCoroutines();
        }

        public static void MarkDestroyed(List<GameObject> all)
        {
            foreach (GameObject g in all)
            {
                g._destroyed = true;
                foreach (Component c in g._components) c._destroyed = true;
            }
        }

        public static void DestroyGameObject(GameObject root)
        {
            if (root._destroyed) return;
            List<GameObject> all = new List<GameObject>();
            CollectAll(root, all);
            foreach (GameObject g in all) SleepAll(g);
            foreach (GameObject g in all)
                foreach (Component c in g._components.ToArray())
                    if (c is Behaviour b && b._awakeCalled && !b._destroyed) b.EngineDestroy();
            Transform t = root._transform;
            if (t._parent != null) t._parent._children.Remove(t); else EngineHost.RemoveRoot(root);
            MarkDestroyed(all);
        }

        public static void DestroyComponent(Component c)
        {
            if (c is Behaviour b)
            {
                SleepAndStop(b);
                if (b._awakeCalled) b.EngineDestroy();
            }
            c._gameObject._components.Remove(c);
            c._destroyed = true;
        }
    }
}
