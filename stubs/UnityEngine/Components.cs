// Stand-in for Unity's rendering, animation, particle, audio and camera components. They keep their
// values as plain state (nothing is drawn, moved by animation or heard): Renderer, SpriteRenderer,
// MeshRenderer, Animator (+ RuntimeAnimatorController, AnimationClip, AnimationEvent; a clip only times
// its events), ParticleSystem, AudioSource, AudioClip, and an orthographic Camera on the Screen.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public sealed class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
    }

    public class AnimationClip : Object
    {
        private readonly List<AnimationEvent> _events = new List<AnimationEvent>();

        /// <summary>Length in seconds (settable so the host can build clips).</summary>
        public float length { get; set; } = 1f;
        public AnimationEvent[] events { get { return _events.ToArray(); } }
        public void AddEvent(AnimationEvent evt) { _events.Add(evt); }
    }

    public class RuntimeAnimatorController : Object
    {
        /// <summary>The controller's clips (settable so the host can build controllers).</summary>
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
        /// <summary>The state a bool parameter leads to while it is set: its clip (the host builds these).</summary>
        public Dictionary<string, AnimationClip> boolStates { get; } = new Dictionary<string, AnimationClip>();
    }

    /// <summary>
    /// Stores bool parameters (Play changes nothing: no state is shown). A bool turned on plays the clip the controller binds
    /// to it once, on scaled time while enabled, sending each AnimationEvent's function to the object's
    /// scripts as its time passes; turning the bool off leaves the clip.
    /// </summary>
    public class Animator : Behaviour
    {
        internal static readonly List<Animator> _playing = new List<Animator>();
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        [System.NonSerialized] private AnimationClip _clip;
        [System.NonSerialized] private string _clipBool;
        [System.NonSerialized] private float _clipTime;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            _bools[name] = value;
            AnimationClip clip = null;
            if (value && !was && runtimeAnimatorController != null && runtimeAnimatorController.boolStates.TryGetValue(name, out clip))
            {
                _clip = clip; _clipBool = name; _clipTime = 0f;
                if (!_playing.Contains(this)) _playing.Add(this);
            }
            else if (!value && name == _clipBool) _clip = null;
        }

        /// <summary>Advances the playing clips by the frame's scaled time (the engine's animation step).</summary>
        internal static void StepAll()
        {
            foreach (Animator a in _playing.ToArray())
            {
                if (a._destroyed || a._clip == null) { _playing.Remove(a); continue; }
                if (!a.isActiveAndEnabled) continue;
                float from = a._clipTime;
                a._clipTime += Time.deltaTime;
                AnimationClip clip = a._clip;
                if (a._clipTime >= clip.length) { a._clip = null; _playing.Remove(a); }
                foreach (AnimationEvent e in clip.events)
                    if ((e.time > from || (from == 0f && e.time <= 0f)) && e.time <= a._clipTime) a.gameObject.SendMessage(e.functionName);
            }
        }

        public bool GetBool(string name) { return _bools.TryGetValue(name, out bool v) && v; }
        public void Play(string stateName) { }
    }

    public class ParticleSystem : Component
    {
        public float duration { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        public void Play(bool withChildren = true) { Set(true, withChildren); }
        public void Stop(bool withChildren = true) { Set(false, withChildren); }

        void Set(bool playing, bool withChildren)
        {
            if (!withChildren) { isPlaying = playing; return; }
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true)) ps.isPlaying = playing;
        }
    }

    public class AudioClip : Object
    {
        /// <summary>Length in seconds (a blank clip lasts 1 s).</summary>
        public float length { get; set; } = 1f;
    }

    /// <summary>Plays nothing: isPlaying is true from Play until Stop, or for the clip's length when not looping.</summary>
    public class AudioSource : Behaviour
    {
        [System.NonSerialized] private bool _playing;
        [System.NonSerialized] private double _startedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public float spatialBlend { get; set; }
        public float maxDistance { get; set; } = 500f;

        public bool isPlaying
        {
            get { return _playing && (loop || (clip != null && Time._unscaledTime < _startedAt + clip.length)); }
        }

        public void Play() { _playing = true; _startedAt = Time._unscaledTime; }
        public void Stop() { _playing = false; }

        internal override void EngineDisable() { _playing = false; }
    }

    /// <summary>Orthographic camera; world/screen conversions use its transform position and the Screen size.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 16f;
        public float aspect { get { return Screen.width / (float)Screen.height; } }

        /// <summary>The first active, enabled camera in the scene.</summary>
        public static Camera main { get { return EngineHost._cameras.Count > 0 ? EngineHost._cameras[0] : null; } }

        internal override void EngineEnable() { EngineHost._cameras.Add(this); }
        internal override void EngineDisable() { EngineHost._cameras.Remove(this); }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - 0.5f) * 2f * orthographicSize * aspect,
                               p.y + (position.y - 0.5f) * 2f * orthographicSize, p.z + position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }
    }
}
