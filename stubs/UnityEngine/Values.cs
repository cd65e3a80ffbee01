// Stand-in for the Unity engine: value types, PlayerPrefs (kept in a file), Resources and screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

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
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object obj) => obj is Vector3 v && v == this;
        public override int GetHashCode() => (x, y, z).GetHashCode();

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var delta = target - current;
            float distance = delta.magnitude;
            if (distance <= maxDistanceDelta || distance == 0) return target;
            return current + delta * (maxDistanceDelta / distance);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
    }

    public static class Mathf
    {
        public static float Ceil(float f) => (float)Math.Ceiling(f);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) { random = new System.Random(seed); }
        /// <summary>Integers: min inclusive, max exclusive, as in Unity.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
        /// <summary>
        /// Can give 0 but never 1, because System.Random.NextDouble excludes 1, while Unity's value
        /// includes both 0 and 1.
        /// </summary>
        public static float value => (float)random.NextDouble();
    }

    public class AnimationCurve { }
    public class Material : Object { }
    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed to portrait here, while Unity reports the real screen.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
        public static int sleepTimeout;
    }

    /// <summary>Loads text assets from the Resources folder beside the program; art is a blank placeholder.</summary>
    public static class Resources
    {
        /// <summary>
        /// Without a type, only a .txt TextAsset is looked up, while Unity returns the first asset
        /// of any type at the path.
        /// </summary>
        public static Object Load(string path) => Load(path, typeof(TextAsset));

        public static Object Load(string path, Type type)
        {
            // Any sprite path gives a new Sprite even when no file exists, while Unity gives null
            // for a missing asset.
            if (type == typeof(Sprite)) return new Sprite { name = path };
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }
    }

    /// <summary>Key-value store kept in a JSON file (PLAYERPREFS_FILE, else playerprefs.json here).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static bool dirty;
        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json";

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                    AppDomain.CurrentDomain.ProcessExit += (s, e) => Flush();
                }
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void SetString(string key, string value) { Values[key] = "s" + value; dirty = true; }
        public static void SetInt(string key, int value) { Values[key] = "i" + value; dirty = true; }
        public static void DeleteKey(string key) { dirty |= Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); dirty = true; }
        /// <summary>The file is written at the end of the frame, or when the program ends.</summary>
        public static void Save() { }

        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out var v) && v[0] == 's' ? v.Substring(1) : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && v[0] == 'i' ? int.Parse(v.Substring(1)) : defaultValue;

        /// <summary>Writes the file when something changed; the frame loop calls it once a frame.</summary>
        internal static void Flush()
        {
            if (!dirty) return;
            dirty = false;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }
    }
}
