// Stand-in for Unity's application, time, input, settings, sound and device services: only the members
// that the game's scripts call. What a player would see or hear beyond the screen goes to Engine.Log.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor, Android }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }

        /// <summary>The scene changes at the end of the frame.</summary>
        public static void LoadLevel(int index) => Engine.Request(index);

        public static void LoadLevel(string name) => Engine.Request(Engine.SceneIndex(name));

        public static void OpenURL(string url) => Engine.Log.Add("link opened: " + url);

        public static void Quit()
        {
            if (!Engine.Quit)
                Engine.Log.Add("quit");
            Engine.Quit = true;
        }
    }

    public static class Time
    {
        /// <summary>Game seconds since the start; it stands still while timeScale is 0.</summary>
        public static float time => (float)Engine.time;
        public static float deltaTime => Engine.FrameSeconds * timeScale;
        public static float timeScale { get; set; } = 1;
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum KeyCode { None, Escape }

    /// <summary>A tap or a key lasts one frame; positions are screen pixels, origin bottom-left.</summary>
    public static class Input
    {
        public static Vector3 mousePosition => Engine.mouse;

        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.tapped;

        public static bool GetKeyDown(KeyCode key) => Engine.key == key;
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) => values.TryGetValue(key, out var v) ? (int)v : 0;

        public static void SetInt(string key, int value) => values[key] = value;

        public static string GetString(string key) => values.TryGetValue(key, out var v) ? (string)v : "";

        public static void SetString(string key, string value) => values[key] = value;

        public static void Save() { }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public class AudioSource : Component
    {
        public void Play() => Engine.Log.Add($"sound: {gameObject.name} at volume {AudioListener.volume}");
    }

    public enum AndroidActivityIndicatorStyle { DontShow, Large }

    public static class Handheld
    {
        static AndroidActivityIndicatorStyle style;

        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle value) => style = value;

        public static void StartActivityIndicator() => Engine.Log.Add($"activity indicator started ({style})");
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Resources
    {
        /// <summary>A texture named path when a file of that name is in the program's Resources folder, else null.</summary>
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            return Directory.Exists(folder) && Directory.GetFiles(folder, path + ".*").Length > 0 ? new Texture(path) : null;
        }
    }
}
