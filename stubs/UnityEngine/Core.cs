// Stand-in for the Unity engine: Time, Input, Application, Debug, PlayerPrefs, Resources, Screen and inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum KeyCode { Space = 32, Escape = 27 }

    public static class Input
    {
        public static Vector3 mousePosition { get { return Engine.pointer; } }
        public static bool GetKeyUp(KeyCode key) { return Engine.keysUp.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.pointerDown; }
        public static bool GetMouseButton(int button) { return button == 0 && Engine.pointerHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.pointerUp; }
    }

    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, LinuxPlayer = 13 }

    public static class Application
    {
        public static string dataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');
        /// <summary>
        /// These are fixed values whatever machine runs the code, whereas Unity reports the actual
        /// player and the bundle identifier set in the project.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string identifier { get { return "com.standin.game"; } }

        public static void Quit() { Engine.QuitCalled = true; Debug.Log("Application.Quit"); }
        public static void OpenURL(string url) { Engine.OpenedUrls.Add(url); Debug.Log("Application.OpenURL " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    // Kept in memory for the run; Engine.Reset clears it.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            return prefs.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
    }

    public static class Resources
    {
        // A registered asset, else a text file under Application.dataPath/Resources, else null.
        public static Object Load(string path)
        {
            Object asset;
            if (Engine.assets.TryGetValue(path, out asset) && asset != null) return asset;
            foreach (string ext in new[] { ".txt", ".json" })
            {
                string file = Path.Combine(Application.dataPath, "Resources", path + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }
    }

    // The project's layer table: Unity's built-in layers, then each other name gets the next free user layer (8 on).
    public static class LayerMask
    {
        static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        /// <summary>
        /// Unity gives -1 for a name not defined in the project. Here an unknown name takes the
        /// next free slot, and -1 comes only once all 32 slots are used.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            if (!layers.Contains(layerName) && layers.Count < 32) layers.Add(layerName);
            return layers.IndexOf(layerName);
        }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    // No network here: every request ends at once with an error.
    public class WWW
    {
        public WWW(string url) { error = "No network in the stand-in: " + url; }
        public bool isDone { get { return true; } }
        public string error { get; private set; }
        public Texture2D texture { get { return null; } }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}

// Only imported.
namespace UnityEngine.Serialization
{
}
