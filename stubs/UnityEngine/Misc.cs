// Stand-in for the Unity engine: Application, Screen, Debug, PlayerPrefs (in memory or a file), Resources (an in-memory
// registry the host fills), WWW/AssetBundle (no network), immediate-mode GUI (prints what appears and goes) and attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
    public enum SystemLanguage { Arabic = 1, English = 10, Russian = 30 }

    public static class Application
    {
        public static bool isEditor => Host.IsEditor;
        // In the editor the platform is the editor's, as in Unity; otherwise the host's Host.Platform.
        public static RuntimePlatform platform => Host.IsEditor ? RuntimePlatform.WindowsEditor : Host.Platform;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static string version => "1.0";
        public static string unityVersion => "2018.4 (stand-in)";
        public static bool runInBackground;
        public static void OpenURL(string url) => Host.Print("url: " + url);
        public static void Quit() { Host.HasQuit = true; Host.Print("quit"); }
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }
    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout = -2;
    }

    public static class Debug
    {
        static void Out(string kind, object m) { if (Host.Verbose) Host.Print(kind + ": " + m); }
        public static void Log(object message) => Out("log", message);
        public static void LogError(object message) => Out("error", message);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> d = new Dictionary<string, object>();
        static string file;
        // For the host: keeps the values in that file (JSON), read now and written on every change. Without it they live in memory.
        public static void Keep(string path)
        {
            file = path;
            if (File.Exists(path))
                foreach (var (k, v) in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
                    d[k] = v.ValueKind == JsonValueKind.Number ? v.GetInt32() : v.GetString();
        }
        static void Write() { if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(d)); }
        public static int GetInt(string key, int defaultValue = 0) => d.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => d.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) { d[key] = value; Write(); }
        public static void SetString(string key, string value) { d[key] = value; Write(); }
        public static void DeleteKey(string key) { d.Remove(key); Write(); }
        public static void DeleteAll() { d.Clear(); Write(); }
        public static void Save() { }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();
        // Makes `asset` loadable at `path` (the host's or the game's placeholders).
        public static void Register(string path, Object asset) => registry[path] = asset;
        public static T Load<T>(string path) where T : Object => registry.TryGetValue(path, out var o) ? o as T : null;
    }

    public class AssetBundle : Object { }

    // No network here: every request is done at once with an error.
    public class WWW : YieldInstruction
    {
        public WWW(string url) { this.url = url; }
        public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);
        public string url { get; }
        public float progress => 1;
        public string error => "no network";
        public AssetBundle assetBundle => null;
    }

    // Nothing is drawn. GUI.Button is true when Host.PressGUI names it, or when the mouse went down inside it this frame.
    public static class GUI
    {
        internal static string press;
        internal static bool pressed;
        internal static HashSet<string> drawn = new HashSet<string>(), shown = new HashSet<string>();
        static void Draw(Rect r, string text) { drawn.Add(string.Join(" ", text.Split('\n', StringSplitOptions.RemoveEmptyEntries)) + " at " + r.x + " " + r.y + " " + r.width + "x" + r.height); }
        // After a frame's OnGUI: prints "gui: <label> at x y wxh" for what appeared and "gui: gone ..." for what went.
        internal static void EndFrame()
        {
            foreach (var d in drawn) if (!shown.Contains(d)) Host.Print("gui: " + d);
            foreach (var d in shown) if (!drawn.Contains(d)) Host.Print("gui: gone " + d);
            (shown, drawn) = (drawn, shown); drawn.Clear();
        }
        public static bool Button(Rect r, string text)
        {
            Draw(r, text);
            bool hit = press != null ? text == press || text.Split('\n')[0] == press
                : Input.GetMouseButtonDown(0) && r.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
            pressed |= hit;
            return hit;
        }
        public static void Box(Rect r, string text) { Draw(r, text); }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName, int order = 0) { } }
    [AttributeUsage(AttributeTargets.Class)] public class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)] public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
    [AttributeUsage(AttributeTargets.Method)] public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
    public class RectOffset { public RectOffset(int left, int right, int top, int bottom) { } }
}
