// Stand-in for the Unity engine's runtime services: Time, Input, GUI, Application, PlayerPrefs,
// Debug and WaitForSeconds. The fields marked "set by the player" are not Unity's: through them
// the player says what a person did this frame.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { Escape }
    public enum RuntimePlatform { Android }

    public static class Time
    {
        /// <summary>Scaled: a timeScale of 0 stops the clock, the waits and the moves.</summary>
        public static float time, deltaTime, timeScale = 1;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Input
    {
        /// <summary>Set by the player.</summary>
        public static bool mouseHeld, mousePressed;
        /// <summary>Set by the player: the key pressed, or released, this frame.</summary>
        public static KeyCode? keyPressed, keyReleased;
        public static Vector3 mousePosition;

        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mousePressed;
        public static bool GetKeyDown(KeyCode key) => keyPressed == key;
        public static bool GetKeyUp(KeyCode key) => keyReleased == key;
    }

    public static class GUI
    {
        /// <summary>Set by the player: the label of the button pressed this frame.</summary>
        public static string pressed;
        public static bool Button(Rect position, string text) => text == pressed;
    }

    public static class Application
    {
        /// <summary>The project's Assets folder; a setting, which tests point at a copy.</summary>
        public static string dataPath = Path.GetFullPath("Assets");
        public static RuntimePlatform platform = RuntimePlatform.Android;
        /// <summary>At the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.levelToLoad = name;
        public static void Quit() => Engine.quitAsked = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("log: " + message);
        public static void LogError(object message) => Engine.Print("error: " + message);
    }

    /// <summary>Kept in a text file, a line a key, written on every change.</summary>
    public static class PlayerPrefs
    {
        /// <summary>The file; a setting, which tests point at a temporary one.</summary>
        public static string path = "playerprefs.txt";
        static string loadedFrom;
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (loadedFrom == path) return values;
                loadedFrom = path;
                values = new Dictionary<string, object>();
                if (File.Exists(path))
                    foreach (var parts in File.ReadAllLines(path).Select(l => l.Split('\t')))
                        values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2]) : (object)float.Parse(parts[2], CultureInfo.InvariantCulture);
                return values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            File.WriteAllLines(path, values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + string.Format(CultureInfo.InvariantCulture, "{0}", p.Value)));
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => Values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => Values.TryGetValue(key, out var v) && v is float f ? f : 0f;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
    }
}
