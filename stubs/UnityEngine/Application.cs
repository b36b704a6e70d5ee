// Stand-in for the Unity engine (UnityEngine): application, scenes, time, input, saved player data
// and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Dutch,
        English,
        French,
        German,
        Italian
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.English;
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName { get; internal set; } = "";

        public static bool isLoadingLevel { get { return Engine.pendingLoad != null; } }

        /// <summary>
        /// Loads at the end of the frame; an unknown scene is logged and nothing loads.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Engine.Scene scene = Engine.scenes.Find(s => s.name == name);
            if (scene == null)
                Debug.Log("Error: level '" + name + "' is not in the build list.");
            else
                Engine.pendingLoad = scene;
        }

        public static void LoadLevel(int index)
        {
            if (index < 0 || index >= Engine.scenes.Count)
                Debug.Log("Error: level " + index + " is not in the build list.");
            else
                Engine.pendingLoad = Engine.scenes[index];
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;

        /// <summary>
        /// Scaled time; inside FixedUpdate, the time of the fixed step.
        /// </summary>
        public static float time { get { return (float)(Engine.inFixedStep ? Engine.fixedTime : Engine.time); } }

        public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
    }

    public enum KeyCode
    {
        Space,
        Escape,
        W
    }

    public static class Input
    {
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }
    }

    /// <summary>
    /// Saved player data, written to the file the host names on each change.
    /// </summary>
    public static class PlayerPrefs
    {
        internal class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        internal static Store store = new Store();
        internal static string file;

        internal static void Open(string path)
        {
            file = path;
            store = path != null && File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
        }

        static void Write()
        {
            if (file != null)
                File.WriteAllText(file, JsonSerializer.Serialize(store));
        }

        static T Get<T>(Dictionary<string, T> values, string key, T defaultValue)
        {
            return values.TryGetValue(key, out T value) ? value : defaultValue;
        }

        static void Set<T>(Dictionary<string, T> values, string key, T value)
        {
            store.ints.Remove(key);
            store.floats.Remove(key);
            store.strings.Remove(key);
            values[key] = value;
            Write();
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(store.ints, key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(store.floats, key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(store.strings, key, defaultValue); }
        public static void SetInt(string key, int value) { Set(store.ints, key, value); }
        public static void SetFloat(string key, float value) { Set(store.floats, key, value); }
        public static void SetString(string key, string value) { Set(store.strings, key, value); }

        public static void DeleteAll()
        {
            store = new Store();
            Write();
        }
    }

    /// <summary>
    /// The log goes to standard output.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }
    }
}
