// Stand-in for the Unity engine: Application, PlayerPrefs (kept in memory), Debug and scene loading.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// The app's id, which the host may set; blank otherwise.
        /// </summary>
        public static string identifier = "";

        public static int loadedLevel
        {
            get { return Engine.scenes.IndexOf(Engine.scene); }
        }

        /// <summary>
        /// As in Unity, the scene opens at the next frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Engine.nextScene = name;
        }

        public static void LoadLevel(int index)
        {
            Engine.nextScene = Engine.scenes[index];
        }

        /// <summary>
        /// Prints the address; nothing is opened.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object value) && value is int number ? number : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return values.TryGetValue(key, out object value) && value is float number ? number : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out object value) && value is string text ? text : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class AsyncOperation
    {
        public float progress;
        internal int scene;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Progress rises over about a second of frames to 1, then the scene opens.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return Engine.loading = new AsyncOperation { scene = sceneBuildIndex };
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(Engine.scenes.IndexOf(sceneName));
        }
    }

    public static class SceneUtility
    {
        public static string GetScenePathByBuildIndex(int buildIndex)
        {
            return "Assets/Scenes/" + Engine.scenes[buildIndex] + ".unity";
        }
    }
}
