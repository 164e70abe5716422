// Engine stand-in: Unity's static services. Time, Input and Screen are set by the host frame by frame;
// Application loads levels through the world; Resources returns what the host registered; PlayerPrefs is
// real storage kept in a file. WWW stands in for the asset server (not rebuilt): it answers with blank
// placeholder content. Social stands in for the game centre (never signed in).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeScale = 1;
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get; private set; }

        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
            frameCount++;
        }
        internal static void Reset() { time = deltaTime = realtimeSinceStartup = 0; timeScale = 1; frameCount = 0; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public static class Screen
    {
        /// <summary>
        /// These are plain fields the host sets, defaulting to 1024 by 768; in Unity they are
        /// read-only and report the real display.
        /// </summary>
        public static int width = 1024, height = 768;
    }

    /// <summary>Input as the host sets it: the pointer, its button, touches, keys and the accelerometer.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static Vector3 acceleration;
        public static Touch[] touches = new Touch[0];
        public static string inputString = "";
        static bool held, wasHeld;
        static readonly HashSet<string> keysDown = new HashSet<string>();

        public static bool mouseHeld { get { return held; } set { held = value; } }
        public static void PressKey(string key) { keysDown.Add(key); }

        internal static void EndFrame() { wasHeld = held; keysDown.Clear(); inputString = ""; }
        internal static void Reset() { held = wasHeld = false; keysDown.Clear(); touches = new Touch[0]; mousePosition = Vector3.zero; }

        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>
        /// Only button 0 is tracked; Unity also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
        public static bool GetKeyDown(string name) { return keysDown.Contains(name); }
        /// <summary>
        /// Only the Jump button exists here, bound to space; Unity looks buttons up in its input
        /// settings.
        /// </summary>
        public static bool GetButtonDown(string buttonName) { return buttonName == "Jump" && keysDown.Contains("space"); }
    }

    public enum ThreadPriority { Low, High }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        public static ThreadPriority backgroundLoadingPriority;
        public static int loadedLevel { get { return World.loadedLevel; } }

        public static void LoadLevel(int index) { World.pendingLevel = index; }
        public static AsyncOperation LoadLevelAsync(int index)
        {
            AsyncOperation op = new AsyncOperation();
            World.pendingLevel = index;
            World.pendingOperation = op;
            return op;
        }
        /// <summary>
        /// This only logs the address, where Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { World.Log("[url] " + url); }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Func<Object>> registry = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object o;
            if (loaded.TryGetValue(path, out o) && o != null) return o;
            Func<Object> make;
            if (!registry.TryGetValue(path, out make)) return null;
            o = EngineHost.BuildAsset(make);
            loaded[path] = o;
            return o;
        }
        /// <summary>
        /// The body is empty, so unlike Unity the asset stays loaded and Load keeps returning the
        /// cached object.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        /// <summary>
        /// The operation is finished at once without unloading anything, where Unity frees assets
        /// nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { AsyncOperation op = new AsyncOperation(); op.isDone = true; return op; }
    }

    /// <summary>Real key-value storage; kept in the file named by FilePath when it is set.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string path;

        public static string FilePath
        {
            get { return path; }
            set { path = value; values = null; }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (path == null || !File.Exists(path)) return values;
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length != 3) continue;
                    string key = Unescape(parts[1]), text = Unescape(parts[2]);
                    if (parts[0] == "i") values[key] = int.Parse(text, CultureInfo.InvariantCulture);
                    else if (parts[0] == "f") values[key] = float.Parse(text, CultureInfo.InvariantCulture);
                    else values[key] = text;
                }
                return values;
            }
        }

        static void Write()
        {
            if (path == null) return;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string text = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture)
                    : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                sb.Append(kind).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            File.WriteAllText(path, sb.ToString());
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char n = s[++i];
                sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
            }
            return sb.ToString();
        }

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }
        /// <summary>
        /// Each set rewrites the whole file at once; Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; Write(); }

        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); Write(); }
    }

    /// <summary>
    /// The asset server is not rebuilt: every download succeeds after half a second with blank
    /// placeholder content.
    /// </summary>
    public class WWW
    {
        const float Seconds = 0.5f;
        readonly float started = Time.realtimeSinceStartup;
        public readonly string url;
        public WWW(string url) { this.url = url; World.Log("[download] " + url); }
        public string error { get { return null; } }
        public float progress { get { return Mathf.Clamp01((Time.realtimeSinceStartup - started) / Seconds); } }
        public bool isDone { get { return progress >= 1f; } }
        public Texture2D texture { get { Texture2D t = new Texture2D(1, 1); t.name = url; return t; } }
        public AudioClip audioClip { get { return new AudioClip(url, 60f); } }
    }

    /// <summary>The game centre is not rebuilt: no user is ever signed in, so nothing is shown or reported.</summary>
    public static class Social
    {
        public static void ShowLeaderboardUI() { World.Log("[social] leaderboard: not signed in"); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            World.Log("[social] progress " + achievementID + " " + progress + ": not signed in");
            if (callback != null) callback(false);
        }
    }
}
