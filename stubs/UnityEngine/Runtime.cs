// Stand-in for Unity's Time, Screen, Input, Debug, PlayerPrefs and Application: the host sets time, input and
// the PlayerPrefs file (see UnityStandIn.Host). Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityStandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080, unlike Unity, which reports the real screen or window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> buttonsDown = new HashSet<string>();
        internal static Touch? touch;

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
        public static int touchCount => touch.HasValue ? 1 : 0;
        /// <summary>
        /// The index is ignored, so any index returns the one touch; with no touch, reading Value
        /// throws, unlike Unity, which throws only for an index outside touchCount.
        /// </summary>
        public static Touch GetTouch(int index) => touch.Value;

        // A pressed button is down for one frame; a new touch has begun for one frame, then stays.
        internal static void EndFrame()
        {
            buttonsDown.Clear();
            if (touch is Touch t && t.phase == TouchPhase.Began) touch = new Touch { position = t.position, phase = TouchPhase.Stationary };
        }

        internal static void Reset()
        {
            axes.Clear();
            buttonsDown.Clear();
            touch = null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message?.ToString());
        public static void LogWarning(object message) => Engine.Log("Warning: " + message);
        /// <summary>
        /// Draws nothing, unlike Unity, which draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    // Kept in memory; written to the host's file on Save() and on Application.Quit().
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal static string path;

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();

        public static void Save()
        {
            if (path == null) return;
            File.WriteAllLines(path, values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t"
                + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }

        internal static void Load(string file)
        {
            path = file;
            values.Clear();
            if (!File.Exists(file)) return;
            foreach (var parts in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2], CultureInfo.InvariantCulture)
                    : (object)float.Parse(parts[2], CultureInfo.InvariantCulture);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            PlayerPrefs.Save();
            Host.QuitRequested = true;
        }
    }
}
