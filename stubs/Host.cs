// Stand-in for the Unity engine: the host's part. In Unity the player fills the build list, loads
// scenes and runs the frames; here the example and the tests do it through this class.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;

namespace StandIn
{
    public static class Host
    {
        /// <summary>
        /// Clears every object, scene, timer and input, and opens the PlayerPrefs file (none keeps
        /// them in memory), as a fresh start of the game.
        /// </summary>
        public static void Reset(string prefsFile = null)
        {
            Engine.Clear();
            Input.keysDown.Clear();
            Input.axes.Clear();
            Application.systemLanguage = SystemLanguage.English;
            Advertisement.initialized = false;
            PlayerPrefs.Open(prefsFile);
        }

        /// <summary>
        /// Adds a scene to the build list: its name, and the code that makes its objects.
        /// </summary>
        public static int AddScene(string name, Action build)
        {
            Engine.scenes.Add(new Engine.Scene { name = name, build = build });
            return Engine.scenes.Count - 1;
        }

        /// <summary>
        /// Loads a scene of the build list now.
        /// </summary>
        public static void Load(string name)
        {
            Application.LoadLevel(name);
            if (Engine.pendingLoad != null)
                Engine.Load(Engine.pendingLoad);
        }

        /// <summary>
        /// A GameObject kept out of the scene, to be copied with Instantiate.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.prefab = true;
            return go;
        }

        /// <summary>
        /// The active objects of the scene with this name.
        /// </summary>
        public static GameObject[] FindAll(string name)
        {
            return Engine.objects.Where(go => go.name == name && Engine.IsLive(go)).ToArray();
        }

        public static void Frames(int count = 1)
        {
            for (int i = 0; i < count; i++)
                Engine.Frame();
        }

        /// <summary>
        /// Runs frames until this many seconds of scaled time have passed.
        /// </summary>
        public static void Seconds(float seconds)
        {
            double end = Engine.time + seconds;
            while (Engine.time < end - 1e-9)
                Engine.Frame();
        }

        /// <summary>
        /// The key reads as pressed in the next frame.
        /// </summary>
        public static void Press(KeyCode key)
        {
            Input.keysDown.Add(key);
        }

        public static void SetAxis(string axisName, float value)
        {
            Input.axes[axisName] = value;
        }

        public static void SetLanguage(SystemLanguage language)
        {
            Application.systemLanguage = language;
        }

        public static void Seed(int seed)
        {
            UnityEngine.Random.generator = new System.Random(seed);
        }

        /// <summary>
        /// Sends OnApplicationQuit to the running scripts.
        /// </summary>
        public static void Quit()
        {
            foreach (MonoBehaviour b in Engine.Live<MonoBehaviour>())
                Engine.Call(b, "OnApplicationQuit");
        }
    }
}
