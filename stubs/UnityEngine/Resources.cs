// Stand-in for Unity's Resources.Load and the asset types it hands out: prefabs registered by the host,
// TextAsset (files under <app>/Resources), and blank Sprite / AudioClip placeholders for missing art.
// Also Texture, Texture2D and Material, which are plain assets here.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        /// <summary>
        /// In order: a prefab registered at path; a text asset Resources/path.json or .txt; for a Sprite a blank sprite,
        /// for an AudioClip (or an untyped path under "Audio/") a blank 1 s clip; otherwise null. Same path, same object.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path) || path.EndsWith("/")) return null;
            GameObject prefab = EngineHost.FindPrefab(path);
            if (prefab != null && systemTypeInstance.IsInstanceOfType(prefab)) return prefab;
            string key = systemTypeInstance.Name + ":" + path;
            if (_cache.TryGetValue(key, out Object cached) && cached) return cached;
            Object asset = Create(path, systemTypeInstance);
            if (asset != null) _cache[key] = asset;
            return asset;
        }

        static Object Create(string path, Type type)
        {
            string name = Path.GetFileName(path);
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string ext in new[] { ".json", ".txt" })
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                    if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = name };
                }
            }
            if (type == typeof(Sprite)) return new Sprite { name = name };
            if (type == typeof(AudioClip) || (type == typeof(Object) && path.StartsWith("Audio/"))) return new AudioClip { name = name };
            return null;
        }

        internal static void ResetCache() { _cache.Clear(); }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
        public override string ToString() { return text; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        /// <summary>A blank sprite named after the texture (nothing is drawn).</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { name = texture != null ? texture.name : "" };
        }
    }

    public class Material : Object { }
}
