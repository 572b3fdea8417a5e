// Engine stand-in, not Unity: time, saved values (in memory), logging, application, input, screen
// and immediate-mode GUI, each reduced to what the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The frame's step times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        public static void Quit() => Host.Quitted = true;
        public static void OpenURL(string url) => Host.OpenedUrls.Add(url);
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>True in the frame the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState { public Color textColor; }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>Keeps the text among this frame's labels for the host to read.</summary>
        public static void Label(Rect position, string text, GUIStyle style) => Host.Labels.Add(text);
    }
}
