// Stand-in for the Unity engine: Application, Screen, Debug, PlayerPrefs (in memory), Resources (an in-memory
// registry the host fills), WWW/AssetBundle (no network), immediate-mode GUI (no drawing) and attributes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum SystemLanguage { Arabic = 1, Chinese = 6, English = 10, French = 14, German = 15, Italian = 21, Japanese = 22, Korean = 23, Portuguese = 28, Russian = 30, Spanish = 34, Turkish = 37, Ukrainian = 38, Unknown = 42 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static bool isEditor => Host.IsEditor;
        public static bool isPlaying => true;
        // In the editor the platform is the editor's, as in Unity; otherwise the host's Host.Platform.
        public static RuntimePlatform platform => Host.IsEditor ? RuntimePlatform.WindowsEditor : Host.Platform;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static string version => "1.0";
        public static string unityVersion => "2018.4 (stand-in)";
        public static string identifier => "com.example.carnivalapp";
        public static string productName => "Carnival";
        public static string persistentDataPath => System.IO.Path.GetTempPath();
        public static NetworkReachability internetReachability => NetworkReachability.NotReachable;
        public static bool runInBackground;
        public static int targetFrameRate = -1;
        public static void OpenURL(string url) => Host.Print("url: " + url);
        public static void Quit() { Host.HasQuit = true; Host.Print("quit"); }
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
        public static string loadedLevelName => Engine.activeScene;
    }

    public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }
    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static float dpi => 160;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class Debug
    {
        static void Out(string kind, object m) { if (Host.Verbose) Host.Print(kind + ": " + m); }
        public static void Log(object message, Object context = null) => Out("log", message);
        public static void LogWarning(object message, Object context = null) => Out("warning", message);
        public static void LogError(object message, Object context = null) => Out("error", message);
        public static void LogException(Exception e, Object context = null) => Out("exception", e);
        public static void LogFormat(string format, params object[] args) => Out("log", string.Format(format, args));
        public static void LogWarningFormat(string format, params object[] args) => Out("warning", string.Format(format, args));
        public static void LogErrorFormat(string format, params object[] args) => Out("error", string.Format(format, args));
        public static bool isDebugBuild => true;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> d = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => d.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => d.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => d.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => d[key] = value;
        public static void SetFloat(string key, float value) => d[key] = value;
        public static void SetString(string key, string value) => d[key] = value;
        public static bool HasKey(string key) => d.ContainsKey(key);
        public static void DeleteKey(string key) => d.Remove(key);
        public static void DeleteAll() => d.Clear();
        public static void Save() { }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();
        // Host side: makes `asset` loadable at `path`. A GameObject becomes a prefab: out of the scene, not updated.
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject go) { go.transform.SetParent(null); go.isAsset = true; }
            registry[path] = asset;
        }
        static Object As(Object o, Type t) => o is GameObject g && typeof(Component).IsAssignableFrom(t) ? g.GetComponent(t) : t.IsInstanceOfType(o) ? o : null;
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type) => registry.TryGetValue(path, out var o) ? As(o, type) : null;
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
        public static Object[] LoadAll(string path, Type type)
            => registry.Where(kv => path == "" || kv.Key == path || kv.Key.StartsWith(path.TrimEnd('/') + "/")).Select(kv => As(kv.Value, type)).Where(o => o != null).ToArray();
        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static T GetBuiltinResource<T>(string path) where T : Object { var o = (T)Activator.CreateInstance(typeof(T), true); o.name = path; return o; }
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }

    public class AssetBundle : Object
    {
        public T LoadAsset<T>(string name) where T : Object => null;
        public Object LoadAsset(string name) => null;
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    // No network here: every request is done at once with an error.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public WWW(string url) { this.url = url; }
        public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);
        public string url { get; }
        public bool isDone => true;
        public float progress => 1;
        public string error => "no network";
        public string text => "";
        public byte[] bytes => new byte[0];
        public AssetBundle assetBundle => null;
        public override bool keepWaiting => false;
        public void Dispose() { }
    }

    public class GUIStyleState { public Color textColor = Color.black; public Texture2D background; }
    public class GUIStyle
    {
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { }
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool wordWrap;
        public GUIStyleState normal = new GUIStyleState();
    }
    // Nothing is drawn. GUI.Button is true when Host.PressGUI names it, or when the mouse went down inside it this frame.
    public static class GUI
    {
        internal static string press;
        internal static bool pressed;
        public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
        public static int depth;
        public static bool Button(Rect r, string text, GUIStyle style = null)
        {
            bool hit = press != null ? text == press || text.Split('\n')[0] == press
                : Input.GetMouseButtonDown(0) && r.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
            pressed |= hit;
            return hit;
        }
        public static void Label(Rect r, string text, GUIStyle style = null) { }
        public static void Box(Rect r, string text, GUIStyle style = null) { }
        public static void DrawTexture(Rect r, Texture t) { }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8) { } }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
    [AttributeUsage(AttributeTargets.Class)] public class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)] public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
    }
    public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad }
    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute() { }
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { }
    }
    [Serializable]
    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
    }
}
