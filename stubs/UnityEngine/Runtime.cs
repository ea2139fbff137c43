// Stand-in for Unity's runtime services: screen, time, saved ints, resources, random numbers, the log, the application and attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; } = 640;
        public static int height { get; internal set; } = 960;
    }

    // One frame is 1/60 s times timeScale.
    public static class Time
    {
        internal const double FrameSeconds = 1.0 / 60.0;
        internal static double _time;
        internal static double _realtime;

        public static float timeScale = 1f;

        public static float time { get { return (float)_time; } }
        public static float realtimeSinceStartup { get { return (float)_realtime; } }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the run, unlike Unity, which saves PlayerPrefs
        /// to disk.
        /// </summary>
        internal static readonly Dictionary<string, int> _ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return _ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { _ints[key] = value; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> _table = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            return _table.TryGetValue(path, out asset) ? asset : null;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            var asset = Load(path);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public static class Random
    {
        static int _seed;
        static System.Random _generator = new System.Random(0);

        public static int seed
        {
            get { return _seed; }
            set { _seed = value; _generator = new System.Random(value); }
        }

        public static int Range(int min, int max) { return max <= min ? min : _generator.Next(min, max); }

        /// <summary>
        /// NextDouble stays below 1, so max is never returned, unlike Unity, whose float Range
        /// includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)_generator.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        public static void Log(object message) { Write(message); }
        public static void LogWarning(object message) { Write("Warning: " + message); }
        public static void LogError(object message) { Write("Error: " + message); }

        static void Write(object message)
        {
            var line = message == null ? "Null" : message.ToString();
            EngineHost.Log.Add(line);
            Console.WriteLine(line);
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// Only logs the URL, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL(" + url + ")"); }

        /// <summary>
        /// Only sets a flag for the host, unlike Unity, which shuts the player down.
        /// </summary>
        public static void Quit() { EngineHost.QuitRequested = true; }
    }

    public enum SystemLanguage { English }

    public class WaitForSeconds
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }
}
