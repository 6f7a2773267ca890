// Stand-in for the Unity engine, written from what src/ calls: saved keys, the console, the
// engine's settings, the attributes, the UI components and the scene loader.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Saved keys, kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) => values.TryGetValue(key, out object value) && value is int number ? number : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out object value) && value is string text ? text : "";
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Button : MonoBehaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// The scenes are not part of this project: a load logs the name and keeps it for the host.
    /// </summary>
    public static class SceneManager
    {
        public static string lastRequested;

        public static void LoadScene(string sceneName)
        {
            Debug.Log("LoadScene " + sceneName);
            lastRequested = sceneName;
        }
    }
}

// The ad service is not rebuilt: this namespace, with a placeholder that lets it be imported,
// stands in for it.
namespace UnityEngine.Advertisements
{
    static class Placeholder
    {
    }
}
