/*
 * Engine stand-in (not Unity): UnityEngine's static services as the scripts use them. Time, Input
 * and Screen are fed by whoever runs the frames (StandIn.Engine); GUI.Button answers the clicks
 * that the host gives by label; PlayerPrefs keeps its values in memory; Application loads levels
 * at the end of the frame and records and prints Quit and OpenURL.
 */
using System;
using System.Collections.Generic;
using System.IO;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The last frame's length, scaled by timeScale.</summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        /// <summary>Scaled seconds since the host's last reset.</summary>
        public static float time { get { return (float)Engine.now; } }
    }

    public enum KeyCode { A, Escape, UpArrow, DownArrow, RightArrow, LeftArrow }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();
        internal static Touch[] touches = new Touch[0];

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        /// <summary>True in the first frame that the key is held.</summary>
        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !heldBefore.Contains(key); }
        /// <summary>True in the first frame after the key is let go.</summary>
        public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && heldBefore.Contains(key); }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 768;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Application
    {
        internal static readonly List<string> levels = new List<string>();
        internal static string pendingLevel;

        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>The level's index in the list of levels loaded so far.</summary>
        public static int loadedLevel { get { return levels.IndexOf(loadedLevelName); } }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(string name) { pendingLevel = name; }
        public static void LoadLevel(int index) { pendingLevel = levels[index]; }

        public static void Quit()
        {
            Engine.Quits++;
            Debug.Log("Application.Quit");
        }
        public static void OpenURL(string url)
        {
            Engine.OpenedUrls.Add(url);
            Debug.Log("Application.OpenURL " + url);
        }

        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "standin-persistent")).FullName; }
        }
    }

    public static class Debug
    {
        /// <summary>Prints the message and keeps it in Engine.Log.</summary>
        public static void Log(object message)
        {
            string line = message == null ? "Null" : message.ToString();
            Engine.Log.Add(line);
            Console.WriteLine(line);
        }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public class GUIStyle { public int fontSize; }
    public class GUISkin { public GUIStyle button = new GUIStyle(); }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        /// <summary>True when the host clicked a button with this label in this frame.</summary>
        public static bool Button(Rect position, string text) { return Engine.clicks.Remove(text); }
    }

    /// <summary>Layout areas place nothing here.</summary>
    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
    }

    public class UnityException : Exception { }
}
