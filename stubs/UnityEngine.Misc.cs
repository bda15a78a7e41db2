// Stand-in for the rest of the Unity engine that the game touches: time, logging, saved preferences
// (kept in a plain file), keys, the application, animator, audio, sprites and renderers, and the
// inspector attributes. Nothing is drawn or played: state is kept so the host can read it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, time;
        public static float timeScale = 1;
        public static int frameCount;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>Saved in a text file, one "key type value" line each; the file is written on Save and DeleteAll.</summary>
    public static class PlayerPrefs
    {
        static string file = Environment.GetEnvironmentVariable("RUNNER_PREFS") ?? "runner.prefs";
        static Dictionary<string, string> values;

        public static string path { get { return file; } set { file = value; values = null; } }

        static Dictionary<string, string> Values()
        {
            if (values == null)
            {
                values = new Dictionary<string, string>();
                if (File.Exists(file))
                {
                    foreach (string line in File.ReadAllLines(file).Where(l => l.Contains('\t')))
                    {
                        string[] parts = line.Split('\t', 2);
                        values[parts[0]] = parts[1];
                    }
                }
            }
            return values;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values().TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            return Values().TryGetValue(key, out string v) ? v : defaultValue;
        }
        public static void SetInt(string key, int value) { Values()[key] = value.ToString(); }
        public static void SetString(string key, string value) { Values()[key] = value; }
        public static bool HasKey(string key) { return Values().ContainsKey(key); }
        public static void DeleteAll()
        {
            Values().Clear();
            Save();
        }
        public static void Save()
        {
            File.WriteAllLines(file, Values().Select(p => p.Key + "\t" + p.Value));
        }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>The host presses a key: GetKeyDown answers true for it until the end of the next frame.</summary>
        public static void PressKey(KeyCode key) { down.Add(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        internal static void EndFrame() { down.Clear(); }
    }

    public static class Application
    {
        /// <summary>Set by Quit; the host ends its loop on it.</summary>
        public static bool quitRequested;
        public static void Quit()
        {
            Console.WriteLine("[application] quit");
            quitRequested = true;
        }
        public static void OpenURL(string url) { Console.WriteLine("[application] open URL " + url); }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        /// <summary>Every trigger set, in order, so the host can tell which animation played.</summary>
        [NonSerialized] public List<string> triggers = new List<string>();

        public void SetTrigger(string name) { triggers.Add(name); }
        // Nothing reads the animation parameters back, so they are not kept.
        public void SetFloat(string name, float value) { }
        public void SetBool(string name, bool value) { }
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>The clips played so far.</summary>
        [NonSerialized] public List<AudioClip> played = new List<AudioClip>();
        public void Play() { played.Add(clip); }
        public void PlayOneShot(AudioClip oneShot) { played.Add(oneShot); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class TrailRenderer : Renderer
    {
        public Color startColor = Color.white, endColor = Color.white;
    }
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }
    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public readonly string tooltip;
        public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
    }
}
