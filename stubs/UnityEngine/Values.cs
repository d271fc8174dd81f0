// A stand-in for the Unity engine: values, maths, animation, prefs and the application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;
        public static Vector3 forward = new Vector3(0, 0, 1);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Random
    {
        static System.Random r = new System.Random();

        public static int Range(int min, int max) => r.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class Animator : Component
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
    }

    public class AnimationCurve
    {
        float t0, v0, t1, v1;

        public static AnimationCurve Linear(float t0, float v0, float t1, float v1) => new AnimationCurve { t0 = t0, v0 = v0, t1 = t1, v1 = v1 };
        public float Evaluate(float t) => t <= t0 ? v0 : t >= t1 ? v1 : v0 + (v1 - v0) * (t - t0) / (t1 - t0);
    }

    public static class PlayerPrefs
    {
        static string file = Path.Combine(AppContext.BaseDirectory, "prefs.txt");
        /// <summary>
        /// Prefs live in prefs.txt beside the program, one tab-separated line per key, loaded on
        /// first use, rather than in Unity's per-platform store.
        /// </summary>
        static Dictionary<string, object> prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1] == "i" ? (object)int.Parse(p[2]) : p[2]) : new Dictionary<string, object>();

        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static int GetInt(string key, int value) => prefs.TryGetValue(key, out object v) && v is int i ? i : value;
        public static string GetString(string key, string value) => prefs.TryGetValue(key, out object v) && v is string s ? s : value;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
        public static void Save() => File.WriteAllLines(file, prefs.Select(p => p.Key + (p.Value is int ? "\ti\t" : "\ts\t") + p.Value));
    }

    public static class Application
    {
        public static bool Quitted;

        /// <summary>
        /// Quit only sets Quitted, which the host loop reads; unlike in Unity, the process keeps
        /// running until that loop ends.
        /// </summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            Quitted = true;
        }
    }
}
