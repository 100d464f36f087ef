// Stand-in for the iTween animation library's iTween: each tween is an iTween component on the tweened
// GameObject that eases position, scale, rotation or a float over scaled time, sends its callbacks by name
// with SendMessage when it updates or ends, and then removes itself.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeOutQuint, easeOutExpo, linear, easeOutBounce, easeInBack }

    private enum Kind { Move, Scale, Rotate, Value, Shake }

    private static readonly List<iTween> _tweens = new List<iTween>();
    private static readonly System.Random _shakeRandom = new System.Random(0);

    private Kind _kind;
    private Hashtable _args;
    private float _time, _delay, _elapsed;
    private bool _isLocal, _started, _done;
    private EaseType _ease;
    private Vector3 _from, _to;

    // ---- entry points ----

    /// <summary>A Hashtable from key/value pairs.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
    /// <summary>Rotates to "rotation" (Euler angles) or to single "x"/"y"/"z" angles, without wrapping them.</summary>
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }
    /// <summary>Shakes the scale by up to amount, dying away over time, then restores it.</summary>
    public static void ShakeScale(GameObject target, Vector3 amount, float time) { Launch(target, Kind.Shake, Hash("amount", amount, "time", time)); }
    /// <summary>Eases a float from "from" to "to", sending it to "onupdate" each frame.</summary>
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args); }

    /// <summary>Called every frame: turns the object's world rotation part of the way toward rotation, by the shortest way.</summary>
    public static void RotateUpdate(GameObject target, Vector3 rotation, float time)
    {
        Transform tr = target.transform;
        float t = time <= 0f ? 1f : Mathf.Clamp(Time.deltaTime / time, 0f, 1f);
        Vector3 cur = tr.eulerAngles;
        tr.eulerAngles = new Vector3(LerpAngle(cur.x, rotation.x, t), LerpAngle(cur.y, rotation.y, t), LerpAngle(cur.z, rotation.z, t));
    }

    /// <summary>Stops every running tween.</summary>
    public static void Stop()
    {
        foreach (iTween tween in _tweens.ToArray()) tween.Kill();
    }

    /// <summary>Stops the tweens running on target.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in _tweens.ToArray())
            if (tween != null && tween.gameObject == target) tween.Kill();
    }

    private static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        if (target == null) return;
        foreach (iTween old in _tweens.ToArray())
            if (old != null && old._kind == kind && old.gameObject == target) old.Kill();
        iTween tween = target.AddComponent<iTween>();
        tween._kind = kind;
        tween._args = Clean(args);
        tween._time = tween.GetFloat("time", 1f);
        tween._delay = tween.GetFloat("delay", 0f);
        tween._isLocal = tween._args["islocal"] is bool local && local;
        tween._ease = ReadEase(tween._args["easetype"]);
        _tweens.Add(tween);
    }

    // ---- running ----

    private void Update()
    {
        if (_done) return;
        _elapsed += Time.deltaTime;
        if (_elapsed < _delay) return;
        if (!_started)
        {
            _started = true;
            Begin();
        }
        float t = _time <= 0f ? 1f : Mathf.Clamp((_elapsed - _delay) / _time, 0f, 1f);
        Apply(t);
        if (t >= 1f && !_done)
        {
            GameObject self = gameObject;
            Kill();
            Callback("oncomplete", _args["oncompleteparams"], self);
        }
    }

    private void OnDestroy()
    {
        _done = true;
        _tweens.Remove(this);
    }

    private void Kill()
    {
        if (_done) return;
        _done = true;
        _tweens.Remove(this);
        Destroy(this);
    }

    /// <summary>Takes the start values when the tween starts (after its delay) and works out the end values.</summary>
    private void Begin()
    {
        Transform tr = transform;
        switch (_kind)
        {
            case Kind.Move:
                _from = _isLocal ? tr.localPosition : tr.position;
                _to = Target("position", _from);
                break;
            case Kind.Scale:
                _from = tr.localScale;
                _to = Target("scale", _from);
                break;
            case Kind.Rotate:
                _from = _isLocal ? tr.localEulerAngles : tr.eulerAngles;
                _to = Target("rotation", _from);
                break;
            case Kind.Value:
                _from = new Vector3(GetFloat("from", 0f), 0f, 0f);
                _to = new Vector3(GetFloat("to", 0f), 0f, 0f);
                break;
            case Kind.Shake:
                _from = tr.localScale;
                _to = _args["amount"] is Vector3 amount ? amount : Vector3.zero;
                break;
        }
    }

    private void Apply(float t)
    {
        Transform tr = transform;
        float e = Ease(_ease, t);
        Vector3 v = _from + (_to - _from) * e;
        switch (_kind)
        {
            case Kind.Move:
                if (_isLocal) tr.localPosition = v; else tr.position = v;
                break;
            case Kind.Scale:
                tr.localScale = v;
                break;
            case Kind.Rotate:
                if (_isLocal) tr.localEulerAngles = v; else tr.eulerAngles = v;
                break;
            case Kind.Value:
                Callback("onupdate", v.x, gameObject);
                break;
            case Kind.Shake:
                float decay = 1f - t;
                tr.localScale = t >= 1f ? _from : _from + new Vector3(Shake(_to.x), Shake(_to.y), Shake(_to.z)) * decay;
                break;
        }
    }

    /// <summary>Sends the method named by key to key+"target" (or the tweened object).</summary>
    private void Callback(string key, object value, GameObject self)
    {
        string method = _args[key] as string;
        if (string.IsNullOrEmpty(method)) return;
        GameObject target = _args[key + "target"] as GameObject;
        if (target == null) target = self;
        target.SendMessage(method, value);
    }

    // ---- arguments ----

    /// <summary>The arguments with keys lower-cased and numbers turned into floats.</summary>
    private static Hashtable Clean(Hashtable args)
    {
        Hashtable clean = new Hashtable();
        if (args == null) return clean;
        foreach (DictionaryEntry entry in args)
        {
            object value = entry.Value;
            if (value is int || value is long || value is double || value is decimal || value is short)
                value = Convert.ToSingle(value);
            clean[entry.Key.ToString().ToLowerInvariant()] = value;
        }
        return clean;
    }

    private float GetFloat(string key, float fallback)
    {
        return _args[key] is float f ? f : fallback;
    }

    /// <summary>The Vector3 under key (or start), with any single "x"/"y"/"z" value laid over it.</summary>
    private Vector3 Target(string key, Vector3 start)
    {
        Vector3 to = _args[key] is Vector3 v ? v : start;
        return new Vector3(GetFloat("x", to.x), GetFloat("y", to.y), GetFloat("z", to.z));
    }

    private static EaseType ReadEase(object value)
    {
        return value is EaseType ease ? ease : EaseType.easeOutExpo;
    }

    // ---- easing ----

    private static float Ease(EaseType ease, float t)
    {
        switch (ease)
        {
            case EaseType.linear: return t;
            case EaseType.easeOutQuint: return Out(x => x * x * x * x * x, t);
            case EaseType.easeOutBounce: return BounceOut(t);
            case EaseType.easeInBack: return Back(t);
            default: return Out(Expo, t);
        }
    }

    private static float Out(Func<float, float> easeIn, float t) { return 1f - easeIn(1f - t); }
    private static float Expo(float t) { return t <= 0f ? 0f : MathF.Pow(2f, 10f * t - 10f); }
    private static float Back(float t) { const float s = 1.70158f; return t * t * ((s + 1f) * t - s); }

    private static float BounceOut(float t)
    {
        const float n = 7.5625f, d = 2.75f;
        if (t < 1f / d) return n * t * t;
        if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
        if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
        t -= 2.625f / d;
        return n * t * t + 0.984375f;
    }

    private static float LerpAngle(float from, float to, float t)
    {
        float d = (to - from) % 360f;
        if (d > 180f) d -= 360f;
        if (d < -180f) d += 360f;
        return from + d * t;
    }

    private static float Shake(float amount) { return ((float)_shakeRandom.NextDouble() * 2f - 1f) * amount; }
}
