// Stand-in for Unity, written from the scripts' calls: values (Vector2, Vector3, Quaternion, Color),
// Time, Input, Random, Screen, PlayerPrefs kept in a plain file, and Resources from Assets/Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Unicode;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity => new Quaternion { w = 1 };
    }

    public struct Color
    {
        public float r, g, b, a;
        internal static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static Resolution currentResolution => new Resolution { width = 1080, height = 1920 };
    }

    public static class Time
    {
        public static float time => (float)Host.now;
    }

    /// <summary>Mouse buttons pressed and released by the host, each seen for one frame.</summary>
    public static class Input
    {
        public static bool GetMouseButtonDown(int button) => Host.down[button] == Host.frame;
        public static bool GetMouseButtonUp(int button) => Host.up[button] == Host.frame;
    }

    public static class Random
    {
        private static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        /// <summary>The upper bound is excluded; min when max is not above it.</summary>
        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
    }

    /// <summary>Kept in a plain file, written on every change, so a new start resumes.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private static string file;
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        { WriteIndented = true, Encoder = JavaScriptEncoder.Create(UnicodeRanges.All) };

        internal static void Load(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (KeyValuePair<string, JsonElement> kv in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
                values[kv.Key] = kv.Value.ValueKind == JsonValueKind.Number ? kv.Value.GetInt32() : kv.Value.GetString();
        }

        private static void Save() => File.WriteAllText(file, JsonSerializer.Serialize(values, options));

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static void SetString(string key, string value) { values[key] = value; Save(); }
        public static void DeleteKey(string key) { values.Remove(key); Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    /// <summary>A blank placeholder that only carries its name: the art is missing.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>A blank placeholder that only carries its name: the sound is missing.</summary>
    public class AudioClip : Object
    {
    }

    /// <summary>Assets/Resources: a .csv file is a TextAsset, a .prefab file a GameObject.</summary>
    public static class Resources
    {
        public static Object Load(string path) => Load(path, null);

        public static Object Load(string path, Type type)
        {
            string name = Path.GetFileName(path);
            if (type == typeof(Sprite)) return new Sprite { name = name };
            if (type == typeof(AudioClip)) return new AudioClip { name = name };
            string file = Path.Combine(Host.root, "Assets", "Resources", path);
            if (type != typeof(GameObject) && File.Exists(file + ".csv"))
                return new TextAsset { name = name, text = File.ReadAllText(file + ".csv") };
            if (type != typeof(TextAsset) && File.Exists(file + ".prefab"))
                return Host.Read(file + ".prefab", name);
            return null;
        }
    }
}
