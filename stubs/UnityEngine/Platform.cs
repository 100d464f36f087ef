// Stand-in for Unity's platform services: Time, Input (fed by EngineHost), KeyCode, Screen (1080x1920),
// Application (an Android player, not the editor), RuntimePlatform, SystemLanguage, Debug (to stderr)
// and PlayerPrefs (kept in prefs.json under Application.persistentDataPath).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        internal const double Epsilon = 1e-5;
        internal static double _time, _unscaledTime;
        static float _deltaTime, _timeScale = 1f;
        static int _frameCount;

        public static float deltaTime { get { return _deltaTime; } }
        public static float time { get { return (float)_time; } }
        public static int frameCount { get { return _frameCount; } }
        public static float timeScale { get { return _timeScale; } set { _timeScale = value < 0f ? 0f : value; } }

        internal static void Advance(float dt)
        {
            _frameCount++;
            // No upper limit is put on deltaTime here, unlike Unity, which caps it at
            // Time.maximumDeltaTime; a long dt passes through whole, times timeScale.
            _deltaTime = dt * _timeScale;
            _time += _deltaTime;
            _unscaledTime += dt;
        }

        internal static void Reset()
        {
            _time = _unscaledTime = 0;
            _deltaTime = 0f;
            _timeScale = 1f;
            _frameCount = 0;
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
    }

    public static class Input
    {
        static bool _held, _pressPending, _releasePending, _downEdge, _upEdge;
        static Vector3 _mousePosition;
        internal static readonly HashSet<KeyCode> _keysPending = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();

        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition { get { return _mousePosition; } }

        /// <summary>
        /// Only button 0 is tracked in this stub, so buttons 1 and 2 always give false, unlike
        /// Unity, which reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && _downEdge; }
        public static bool GetMouseButton(int button) { return button == 0 && (_held || _downEdge); }
        public static bool GetMouseButtonUp(int button) { return button == 0 && _upEdge; }
        public static bool GetKeyDown(KeyCode key) { return _keysDown.Contains(key); }

        /// <summary>"Horizontal" / "Vertical" from the arrow and WASD keys pressed this frame; 0 otherwise.</summary>
        public static float GetAxisRaw(string axisName)
        {
            if (axisName == "Horizontal") return Axis(KeyCode.RightArrow, KeyCode.D, KeyCode.LeftArrow, KeyCode.A);
            if (axisName == "Vertical") return Axis(KeyCode.UpArrow, KeyCode.W, KeyCode.DownArrow, KeyCode.S);
            // An unknown axis name gives 0 here, unlike Unity, which throws an ArgumentException
            // for an axis that is not set up.
            return 0f;
        }

        static float Axis(KeyCode pos1, KeyCode pos2, KeyCode neg1, KeyCode neg2)
        {
            float v = 0f;
            if (_keysDown.Contains(pos1) || _keysDown.Contains(pos2)) v += 1f;
            if (_keysDown.Contains(neg1) || _keysDown.Contains(neg2)) v -= 1f;
            return v;
        }

        internal static void SetMouse(bool down, Vector3 screenPos)
        {
            _mousePosition = screenPos;
            if (down && !_held) _pressPending = true;
            if (!down && _held) _releasePending = true;
            _held = down;
        }

        internal static void BeginFrame()
        {
            _downEdge = _pressPending;
            _upEdge = _releasePending;
            _pressPending = _releasePending = false;
            _keysDown.Clear();
            _keysDown.UnionWith(_keysPending);
            _keysPending.Clear();
        }

        internal static void EndFrame()
        {
            _downEdge = _upEdge = false;
            _keysDown.Clear();
        }

        internal static void Reset()
        {
            _held = _pressPending = _releasePending = _downEdge = _upEdge = false;
            _mousePosition = Vector3.zero;
            _keysPending.Clear();
            _keysDown.Clear();
        }
    }

    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public enum RuntimePlatform { Android = 11 }

    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41 }

    public static class Application
    {
        static string _persistentDataPath;

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        /// <summary>Where the save lives; settable here (tests point it at a temporary folder). Default: "save" under the current directory.</summary>
        public static string persistentDataPath
        {
            get { return _persistentDataPath ?? (_persistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "save")); }
            set { _persistentDataPath = value; }
        }

        /// <summary>
        /// Only writes the URL to standard output; unlike Unity, no browser or other app is opened.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
        /// <summary>
        /// Only raises EngineHost.QuitRequested; unlike Unity's player, the call itself does not
        /// end the application.
        /// </summary>
        public static void Quit() { EngineHost.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(Text(message)); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + Text(message)); }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }

    /// <summary>Int and string values in the JSON file prefs.json under Application.persistentDataPath, written on each change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> _values;
        static string _loadedFrom;

        static Dictionary<string, object> Values
        {
            get
            {
                string dir = Application.persistentDataPath;
                if (_values == null || _loadedFrom != dir) Load(dir);
                return _values;
            }
        }

        static void Load(string dir)
        {
            _values = new Dictionary<string, object>();
            _loadedFrom = dir;
            string path = Path.Combine(dir, "prefs.json");
            if (!File.Exists(path)) return;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
            {
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                {
                    if (p.Value.ValueKind == JsonValueKind.String) _values[p.Name] = p.Value.GetString();
                    else if (p.Value.ValueKind == JsonValueKind.Number && p.Value.TryGetInt32(out int i)) _values[p.Name] = i;
                }
            }
        }

        static void Write()
        {
            string dir = Application.persistentDataPath;
            Directory.CreateDirectory(dir);
            using (FileStream fs = File.Create(Path.Combine(dir, "prefs.json")))
            using (Utf8JsonWriter w = new Utf8JsonWriter(fs, new JsonWriterOptions { Indented = true }))
            {
                w.WriteStartObject();
                foreach (KeyValuePair<string, object> kv in Values)
                {
                    if (kv.Value is int i) w.WriteNumber(kv.Key, i); else w.WriteString(kv.Key, (string)kv.Value);
                }
                w.WriteEndObject();
            }
        }

        public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Values[key] = value; Write(); }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; Write(); }
        public static void Save() { Write(); }

        /// <summary>Drops the cached values so the next access reads the file again.</summary>
        internal static void Forget() { _values = null; }
    }
}
