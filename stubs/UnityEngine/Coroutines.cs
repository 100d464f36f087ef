// Stand-in for Unity's coroutine types: YieldInstruction, Coroutine, WaitForSeconds (scaled time),
// WaitForSecondsRealtime (unscaled), CustomYieldInstruction, WaitUntil, AsyncOperation and WWW (which
// is done at once here with a blank texture: no network), plus the scheduler that runs coroutines after Update each frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;
        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private double _until = -1;

        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (_until < 0) _until = Time._unscaledTime + waitTime;
                if (Time._unscaledTime + Time.Epsilon < _until) return true;
                _until = -1;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;
        public WaitUntil(Func<bool> predicate) { _predicate = predicate; }
        public override bool keepWaiting { get { return !_predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string _sceneName;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    /// <summary>A web request that ends at once (there is no network here): done, with a blank texture.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        /// <summary>
        /// Unity's WWW downloads the URL asynchronously. This stub ignores the URL, is done at once
        /// and holds a blank 8×8 texture.
        /// </summary>
        public WWW(string url) { texture = new Texture2D(8, 8); }

        public void Dispose() { }

        public Texture2D texture { get; private set; }
        public bool isDone { get { return true; } }
        public override bool keepWaiting { get { return false; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour _owner;
        internal IEnumerator _routine;
        internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal object _wait;
        internal double _resumeAt;
        internal int _lastStepFrame;
        internal bool _done;

        internal Coroutine() { }
    }

    internal static class Coroutines
    {
        internal static readonly List<Coroutine> _all = new List<Coroutine>();

        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { _owner = owner, _routine = routine };
            co._stack.Push(routine);
            owner._runningCoroutines.Add(co);
            _all.Add(co);
            Advance(co);
            return co;
        }

        public static void Stop(Coroutine co)
        {
            if (co._done) return;
            co._done = true;
            co._owner._runningCoroutines.Remove(co);
        }

        /// <summary>Runs the coroutine until its next yield; a yielded IEnumerator runs nested at once.</summary>
        static void Advance(Coroutine co)
        {
            co._lastStepFrame = Time.frameCount;
            while (!co._done)
            {
                IEnumerator it = co._stack.Peek();
                bool more;
                try { more = it.MoveNext(); }
                catch (Exception e) { EngineHost.LogException(e); Stop(co); return; }
                if (co._done) return;
                if (!more)
                {
                    co._stack.Pop();
                    if (co._stack.Count == 0) { Stop(co); return; }
                    continue;
                }
                object y = it.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { co._stack.Push(nested); continue; }
                co._wait = y;
                if (y is WaitForSeconds w) co._resumeAt = Time._time + w._seconds;
                else if (y is WaitForSecondsRealtime r) { bool started = r.keepWaiting; }  // its clock starts at the yield
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            switch (co._wait)
            {
                case null: return true;
                case WaitForSeconds _: return Time._time + Time.Epsilon >= co._resumeAt;
                case CustomYieldInstruction c: return !c.keepWaiting;
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other._done;
                default: return true;
            }
        }

        /// <summary>Resumes every coroutine whose wait is over (once a frame, after Update).</summary>
        public static void ResumeAll()
        {
            foreach (Coroutine co in _all.ToArray())
            {
                if (co._done || co._lastStepFrame == Time.frameCount) continue;
                MonoBehaviour owner = co._owner;
                if (owner._destroyed || !owner.gameObject.activeInHierarchy) { Stop(co); continue; }
                bool ready;
                try { ready = Ready(co); }
                catch (Exception e) { EngineHost.LogException(e); Stop(co); continue; }
                if (ready) Advance(co);
            }
            _all.RemoveAll(c => c._done);
        }
    }
}
