// Stand-in for the Unity engine (not available here): input, screen, camera, application, saved prefs, log,
// resources, and the plain assets (text, sprite, sound, material, animator) that the game's scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Space, Escape, Return,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    /// <summary>Keys and the pointer are set by the host; GetKeyDown is true on a key's first frame only.</summary>
    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), previous = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static float GetAxis(string axisName)
        {
            // Only the D and A keys (and W and S below) count, with no smoothing; Unity's default
            // axes also read the arrow keys and ease toward the target value.
            if (axisName == "Horizontal") return (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0);
            if (axisName == "Vertical") return (GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.S) ? 1 : 0);
            return 0f;
        }
        public static void SetKey(KeyCode key, bool pressed) { if (pressed) held.Add(key); else held.Remove(key); }
        internal static void BeginFrame()
        {
            down = new HashSet<KeyCode>(held.Except(previous));
            previous = new HashSet<KeyCode>(held);
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    /// <summary>An orthographic camera: orthographicSize world units from the centre to the top of the screen.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public static Camera main
        {
            get
            {
                // Gives the first active object's Camera, whatever its tag and whether or not the
                // camera is enabled; Unity's Camera.main wants an enabled camera tagged
                // MainCamera.
                foreach (GameObject o in Engine.Objects)
                    if (o.activeInHierarchy && o.GetComponent<Camera>() is Camera c) return c;
                return null;
            }
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float pixels = Screen.height / (2f * orthographicSize);
            Vector3 d = position - transform.position;
            return new Vector3(d.x * pixels + Screen.width / 2f, d.y * pixels + Screen.height / 2f, d.z);
        }
    }

    public enum SystemLanguage { English, Chinese, ChineseSimplified }

    public static class Application
    {
        /// <summary>Chinese when the LANG environment variable starts with zh, else English.</summary>
        public static SystemLanguage systemLanguage
        {
            get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("zh") ? SystemLanguage.Chinese : SystemLanguage.English; }
        }
        /// <summary>
        /// Only logs the link; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("open url: " + url); }
        public static void Quit() { Debug.Log("application quit"); Engine.QuitRequested = true; }
    }

    /// <summary>Saved in the file that PLAYERPREFS_FILE names (playerprefs.prefs by default), written on each change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.prefs"; } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            if (Values.TryGetValue(key, out string old) && old == value) return;
            values[key] = value;
            File.WriteAllLines(FilePath, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            // Prefs are stored as text, so GetString on an int key gives its digits, and a numeric
            // string reads as an int; Unity keeps the two kinds apart.
            return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Set(key, value); }
        public static void DeleteAll()
        {
            Values.Clear();
            File.WriteAllText(FilePath, "");
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
        /// <summary>
        /// Draws nothing here; Unity shows the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    /// <summary>
    /// Text files come from the Resources folder beside the program (src/Resources, copied there); prefabs are what the
    /// host registered; any other sprite or sound is a blank placeholder with that name (missing art).
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<(Type, string), Object> assets = new Dictionary<(Type, string), Object>();

        public static void Register(string path, Object asset)
        {
            if (asset is GameObject go) MarkAsset(go);
            assets[(asset.GetType(), path)] = asset;
        }

        static void MarkAsset(GameObject go)
        {
            go.isAsset = true;
            Engine.Objects.Remove(go);
            foreach (Transform child in go.transform.children) MarkAsset(child.gameObject);
        }

        public static T Load<T>(string path) where T : Object
        {
            if (assets.TryGetValue((typeof(T), path), out Object found)) return (T)found;
            Object made = null;
            if (typeof(T) == typeof(TextAsset))
            {
                string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
                string file = Directory.Exists(dir) ? Directory.GetFiles(dir, path + ".*").FirstOrDefault() : null;
                if (file != null) made = new TextAsset { text = File.ReadAllText(file) };
            }
            else if (typeof(T) == typeof(Sprite) || typeof(T) == typeof(AudioClip)) made = (Object)Activator.CreateInstance(typeof(T));
            if (made == null) return null;
            made.name = path;
            assets[(typeof(T), path)] = made;
            return (T)made;
        }
    }

    public class TextAsset : Object { public string text; }
    public class Sprite : Object { }
    public class Material : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        /// <summary>
        /// Only logs; Unity plays the clip.
        /// </summary>
        public void Play() { Debug.Log("music: " + (clip == null ? "none" : clip.name) + (loop ? " (loop)" : "")); }
        public void PlayOneShot(AudioClip sound) { Debug.Log("sound: " + (sound == null ? "none" : sound.name)); }
    }

    /// <summary>Keeps the name of the state it was last told to play.</summary>
    public class Animator : Behaviour
    {
        public string state;
        public void Play(string stateName) { state = stateName; }
    }
}
