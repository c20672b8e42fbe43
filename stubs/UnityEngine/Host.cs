// Stand-in for the Unity engine: the host's controls (Host), the frame loop and life cycle (Engine), and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        public static float FrameTime = 1f / 30f;
        public static TextWriter Out = Console.Out;
        public static bool IsEditor, Verbose, HasQuit;
        public static RuntimePlatform Platform = RuntimePlatform.Android;
        public static readonly List<Exception> Errors = new List<Exception>();
        public static event Action OnFrame;
        public static event Action OnReset;

        public static void Print(string line) => Out.WriteLine(line);
        public static void RegisterScene(string name, Action build) => Engine.builders[name] = build;

        public static void Reset()
        {
            foreach (var go in Engine.all.ToList()) if (!go.destroyed) Engine.Safe(() => Engine.DestroyNow(go));
            Engine.ResetState();
            IsEditor = Verbose = HasQuit = false; Platform = RuntimePlatform.Android; Errors.Clear();
            PlayerPrefs.DeleteAll(); Resources.registry.Clear(); Input.Reset(); later.Clear();
            Application.systemLanguage = SystemLanguage.English; Screen.width = 1280; Screen.height = 720;
            OnReset?.Invoke();
        }

        public static void Start(string firstScene)
        {
            if (!Engine.initDone)
            {
                Engine.initDone = true;
                foreach (var m in Engine.inits ??= Engine.InitMethods().ToList()) Engine.Safe(() => m.Invoke(null, null));
            }
            Engine.LoadNow(firstScene);
        }

        public static void Frame() => Engine.Frame(() =>
        {
            OnFrame?.Invoke();
            foreach (var t in later.ToArray()) if (Time.time >= t.due - 1e-4f && later.Remove(t)) t.action();
        });
        // For the ad stand-ins: runs action once, in the first frame after that much game time.
        static readonly List<(float due, Action action)> later = new List<(float, Action)>();
        internal static void Later(float seconds, Action action) => later.Add((Time.time + seconds, action));
        public static void Wait(float seconds)
        {
            double end = Engine.time + seconds;
            while (Engine.time < end - 1e-4) Frame();
        }

        public static void MouseDown(Vector3 screenPos) { Input.mousePosition = screenPos; Input.pendingDown = true; }
        public static void MouseUp() => Input.pendingUp = true;
        public static void KeyDown(KeyCode key) => Input.pendingKeys.Add(key);

        // Tap: mouse down, a frame, mouse up, a frame. UI click handlers under the point get OnPointerClick.
        public static void Click(Vector3 pos) { MouseDown(pos); Frame(); MouseUp(); Frame(); }
        // Tap on an object: at its position, and its UI click handler gets the click whatever lies on top.
        public static void Click(GameObject target)
        {
            Engine.forcedTarget = target;
            try { Click(target.transform.position); } finally { Engine.forcedTarget = null; }
        }
        // Types into the focused InputField (else the first active one that is not read-only), then ends the edit.
        public static bool Type(string text)
        {
            var sel = EventSystem.current.currentSelectedGameObject;
            var f = (sel != null ? sel.GetComponent<UI.InputField>() : null) ?? Object.FindObjectsOfType<UI.InputField>().FirstOrDefault(i => i.isActiveAndEnabled && i.interactable && !i.readOnly);
            if (f == null) return false;
            f.text = text;
            f.onEndEdit.Invoke(f.text);
            Frame();
            return true;
        }
        // Presses an immediate-mode GUI.Button (drawn in OnGUI, editor only) by its label or its first line; one frame.
        public static bool PressGUI(string label)
        {
            GUI.press = label; GUI.pressed = false;
            Frame();
            GUI.press = null;
            return GUI.pressed;
        }
    }

    public static class Time
    {
        public static float time => (float)Engine.time;
        /// <summary>
        /// deltaTime is fixed at Host.FrameTime and is 0 before the first frame, where Unity
        /// measures it from the real clock. Time.time likewise moves forward only by that step on
        /// each Host.Frame.
        /// </summary>
        public static float deltaTime => Engine.frameCount == 0 ? 0 : Host.FrameTime;
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour mb, string name, double due, float rate, int frame)> timers = new List<(MonoBehaviour, string, double, float, int)>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<string> scenes = new List<string>();
        internal static readonly List<string> loads = new List<string>();
        internal static string activeScene = "", buildScene;
        internal static double time;
        internal static int frameCount;
        internal static bool building, initDone;
        internal static GameObject forcedTarget, pressTarget;
        internal static List<MethodInfo> inits;

        internal static void ResetState()
        {
            all.Clear(); builders.Clear(); routines.Clear(); timers.Clear(); doomed.Clear(); scenes.Clear(); loads.Clear();
            activeScene = ""; buildScene = null; time = 0; frameCount = 0;
            building = initDone = false; forcedTarget = pressTarget = null; EventSystem.fallback = null; EventSystem.selected = null; Camera.fallback = null; GUI.press = null; GUI.drawn.Clear(); GUI.shown.Clear();
        }

        internal static void Safe(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
                Host.Errors.Add(e);
                Console.Error.WriteLine("error: " + e);
            }
        }

        internal static IEnumerable<MethodInfo> InitMethods()
        {
            var dir = AppContext.BaseDirectory;
            foreach (var f in Directory.GetFiles(dir, "*.dll"))
            {
                var n = Path.GetFileName(f);
                if (n.StartsWith("System.") || n.StartsWith("Microsoft.") || n.StartsWith("xunit") || n.StartsWith("testhost")) continue;
                try { Assembly.Load(AssemblyName.GetAssemblyName(f)); } catch { }
            }
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.IsDynamic || a.FullName.StartsWith("System") || a.FullName.StartsWith("Microsoft") || a.FullName.StartsWith("xunit")) continue;
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in types)
                    foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)) && m.GetParameters().Length == 0) yield return m;
            }
        }

        // Live objects in hierarchy order (roots in creation order, children by index).
        internal static List<GameObject> Objects()
        {
            var r = new List<GameObject>();
            void Walk(GameObject g) { r.Add(g); foreach (var c in g.transform.children) Walk(c.gameObject); }
            foreach (var g in all) if (!g.destroyed && g.transform.parent == null) Walk(g);
            return r;
        }
        static List<MonoBehaviour> Behaviours() => Objects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        internal static void Register(GameObject go) { all.Add(go); go.scene = buildScene ?? activeScene; }

        // Message call by name (private too); an IEnumerator result is started as a coroutine.
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(type, name)] = m;
        }
        internal static void Send(MonoBehaviour mb, string name)
        {
            var m = Method(mb.GetType(), name);
            if (m == null) return;
            Safe(() => { if (m.Invoke(mb, null) is IEnumerator e) mb.StartCoroutine(e); });
        }

        internal static List<Behaviour> ActiveBehaviours(GameObject go) => go.GetComponentsInChildren<Behaviour>(true).Where(b => b.live).ToList();

        // Awake / OnEnable for everything newly active under go (deferred while a scene builder runs).
        internal static void Activate(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (var b in go.GetComponentsInChildren<Behaviour>()) Wake(b);
        }
        static void Wake(Behaviour b)
        {
            if (b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (b is MonoBehaviour mb && !mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (b.enabled && !b.live && !b.destroyed && b.gameObject.activeInHierarchy) // Awake may have changed these
            {
                b.live = true;
                if (b is MonoBehaviour m) Send(m, "OnEnable"); else b.Enabled(true);
            }
        }
        static void Sleep(Behaviour b)
        {
            if (!b.live) return;
            b.live = false;
            if (b is MonoBehaviour m) Send(m, "OnDisable"); else b.Enabled(false);
        }
        internal static void Deactivate(List<Behaviour> before)
        {
            foreach (var b in before)
                if (!b.gameObject.activeInHierarchy || b.destroyed)
                {
                    if (b is MonoBehaviour mb) StopRoutines(mb, null);
                    Sleep(b);
                }
        }
        internal static void Reparented(GameObject go, List<Behaviour> before) { Deactivate(before); Activate(go); }
        internal static void Added(Component c) { c.OnAdded(); if (c is Behaviour b && !building) Wake(b); }
        internal static void EnabledChanged(Behaviour b) { if (!b.enabled) Sleep(b); else if (!building) Wake(b); }

        internal static void StopRoutines(MonoBehaviour mb, Func<Coroutine, bool> which)
        {
            foreach (var c in routines) if (c.owner == mb && (which == null || which(c))) c.done = true;
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            // A Transform passed alone matches none of these branches and is left as it is; Unity
            // refuses to destroy a Transform and logs an error instead.
            if (obj is GameObject go)
            {
                foreach (var b in ActiveBehaviours(go)) Sleep(b);
                foreach (var mb in go.GetComponentsInChildren<MonoBehaviour>(true)) Kill(mb);
                foreach (var g in go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList())
                {
                    foreach (var c in g.components) c.destroyed = true;
                    g.destroyed = true; all.Remove(g);
                }
                go.transform._parent?.children.Remove(go.transform);
                go.transform._parent = null;
            }
            else if (obj is Component c && c is not Transform)
            {
                if (c is Behaviour b) Sleep(b);
                if (c is MonoBehaviour mb) Kill(mb);
                c.destroyed = true; c.gameObject?.components.Remove(c);
            }
            else if (obj is not Component) obj.destroyed = true;
        }
        static void Kill(MonoBehaviour mb)
        {
            StopRoutines(mb, null);
            timers.RemoveAll(t => t.mb == mb);
            if (mb.awoken && !mb.destroyed) { Send(mb, "OnDestroy"); }
        }

        internal static void Frame(Action onFrame)
        {
            frameCount++;
            time += Host.FrameTime;
            Input.BeginFrame();
            foreach (var mb in Behaviours()) if (mb.live && !mb.started) { mb.started = true; Send(mb, "Start"); }
            Pointer();
            foreach (var mb in Behaviours()) if (mb.live && mb.started) Send(mb, "Update");
            foreach (var c in routines.ToList()) if (!c.done && c.frame < frameCount && c.Ready()) c.Step();
            foreach (var t in timers.ToList())
                if (t.frame < frameCount && time >= t.due - 1e-4 && timers.Remove(t))
                {
                    if (t.rate > 0) timers.Add((t.mb, t.name, t.due + t.rate, t.rate, frameCount));
                    Send(t.mb, t.name);
                }
            foreach (var mb in Behaviours()) if (mb.live && mb.started) Send(mb, "LateUpdate");
            Safe(onFrame);
            // OnGUI runs only while Host.IsEditor is set, and once per frame. Unity calls OnGUI in
            // built players too, and can call it several times a frame, once per GUI event.
            if (Application.isEditor) { foreach (var mb in Behaviours()) if (mb.live) Send(mb, "OnGUI"); GUI.EndFrame(); }
            foreach (var c in routines.ToList()) if (!c.done && c.wait is WaitForEndOfFrame) c.Step();
            routines.RemoveAll(c => c.done);
            EndOfFrame();
        }

        internal static void EndOfFrame()
        {
            while (doomed.Count > 0)
            {
                var due = doomed.ToList(); doomed.Clear();
                foreach (var d in due) DestroyNow(d);
            }
            while (loads.Count > 0)
            {
                var l = loads[0]; loads.RemoveAt(0);
                LoadNow(l);
            }
        }

        internal static void LoadNow(string name)
        {
            foreach (var go in all.ToList()) if (!go.destroyed && !go.keep && go.transform.parent == null) DestroyNow(go);
            scenes.Clear(); activeScene = name;
            scenes.Add(name);
            building = true; buildScene = name;
            try { if (builders.TryGetValue(name, out var b)) Safe(b); }
            finally { building = false; buildScene = null; }
            Host.Print("scene: " + name);
            foreach (var go in Objects()) Activate(go);
        }

        internal static void UnloadNow(string name)
        {
            foreach (var go in all.ToList()) if (!go.destroyed && !go.keep && go.scene == name && go.transform.parent == null) DestroyNow(go);
            scenes.Remove(name);
            if (activeScene == name) activeScene = scenes.FirstOrDefault() ?? "";
        }

        // UI pointer: press on mouse down, OnPointerClick on mouse up over the same handler.
        static void Pointer()
        {
            // Clicks are dispatched here, before every Update, and only to IPointerClickHandler.
            // In Unity the EventSystem's own Update drives the input module, so its place among
            // other scripts' Updates can vary, and other pointer interfaces get events as well.
            if (Input.down) pressTarget = Handler(forcedTarget ?? EventSystem.UiHit(Input.mousePosition));
            if (Input.up)
            {
                var t = Handler(forcedTarget ?? EventSystem.UiHit(Input.mousePosition));
                if (t != null && t == pressTarget)
                {
                    var data = new PointerEventData(EventSystem.current);
                    foreach (var h in t.GetComponents<IPointerClickHandler>())
                        if (h is not Behaviour b || b.isActiveAndEnabled) Safe(() => h.OnPointerClick(data));
                }
                pressTarget = null;
            }
        }
        static GameObject Handler(GameObject go)
        {
            for (var t = go?.transform; t != null; t = t.parent) if (t.GetComponent<IPointerClickHandler>() != null) return t.gameObject;
            return null;
        }
    }
}
