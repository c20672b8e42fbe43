// The example host: registers a builder per scene, runs the game's start, then reads commands from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // Flags are read from left to right, and a flag that takes a value reads the next argument
        // through ++i. A flag given last without its value throws.
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--editor") Host.IsEditor = true;
            if (args[i] == "--lang") Application.systemLanguage = Enum.Parse<SystemLanguage>(args[++i]);
            if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[++i]));
            if (args[i] == "--prefs") PlayerPrefs.Keep(args[++i]);
            // For example, "--screen 800x600" sets Screen.width to 800 and Screen.height to 600.
            if (args[i] == "--screen") { var wh = args[++i].Split('x'); Screen.width = int.Parse(wh[0]); Screen.height = int.Parse(wh[1]); }
        }
        // The builders must be registered before Host.Start loads "startup".
        Register();
        Host.Start("startup");
        // One command runs per input line, until the host reports quit or standard input ends.
        string line;
        while (!Host.HasQuit && (line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>
    /// Each scene name maps to its builder, and the two ride scenes share CutScenes.Ride.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("startup", MenuScenes.Startup);
        Host.RegisterScene("main_menu", MenuScenes.MainMenu);
        Host.RegisterScene("LivingRoom", CutScenes.LivingRoom);
        Host.RegisterScene("ride_to_shop", CutScenes.Ride);
        Host.RegisterScene("ride_from_shop", CutScenes.Ride);
        Host.RegisterScene("LivingRoom2", CutScenes.LivingRoom2);
        Host.RegisterScene("Final", CutScenes.Final);
        Host.RegisterScene("shop_inside", ShopScene.Build);
        Host.RegisterScene("cashbox", CashBoxScene.Build);
    }

    // Runs one command line; a failing command prints "error: ...".
    public static void Run(string line)
    {
        // The line splits once into a command and the rest, so "click 1.5 -2" gives "click" and
        // "1.5 -2", and the rest keeps its inner spaces.
        var parts = line.Trim().Split(' ', 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        try
        {
            switch (parts[0])
            {
                // A blank line does nothing.
                case "": break;
                // The invariant culture makes "0.5" parse the same whatever the system locale is.
                case "wait": Host.Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
                case "click": Click(arg); break;
                case "press": Press(arg); break;
                case "type": if (!Host.Type(arg)) throw new Exception("no input field"); break;
                // The key is looked up by its enum name, then one frame runs so scripts see it.
                case "key": Host.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), arg)); Host.Frame(); break;
                case "show": Show(Find(arg)); break;
                default: throw new Exception("unknown command " + parts[0]);
            }
        }
        catch (Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            // A handler called through reflection has its exception wrapped in
            // TargetInvocationException. The loop above unwraps these wrappers, so the handler's
            // own message is printed.
            Host.Print("error: " + e.Message);
        }
    }

    // An object by path ("a/b/c"), inactive ones too.
    static GameObject Find(string path)
    {
        // GameObject.Find sees only active objects. The loop below falls back to roots named like
        // the first path segment, inactive ones included.
        var go = GameObject.Find(path);
        var p = path.Trim('/').Split('/', 2);
        foreach (var root in UnityEngine.Object.FindObjectsOfType<Transform>(true).Where(t => t.parent == null && t.name == p[0]))
            go ??= (p.Length == 1 ? root : root.Find(p[1]))?.gameObject;
        // An unmatched path throws, and Run prints it as "error: no object ...".
        return go ?? throw new Exception("no object " + path);
    }

    static void Click(string arg)
    {
        var xy = arg.Split(' ');
        // Two numbers mean a world point, so "3 -1" clicks (3, -1, 0). Anything else is an object
        // path. If the first word is a number and the second is not, float.Parse throws.
        if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
            Host.Click(new Vector3(x, float.Parse(xy[1], CultureInfo.InvariantCulture), 0));
        else
            Host.Click(Find(arg));
    }

    static void Press(string arg)
    {
        // A button matches when the first Text in it or its children shows the argument. It is
        // invoked directly, then one frame runs.
        var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.GetComponentInChildren<Text>()?.text == arg);
        if (button != null) { button.onClick.Invoke(); Host.Frame(); return; }
        var toggle = UnityEngine.Object.FindObjectsOfType<Toggle>().FirstOrDefault(t => t.GetComponentInChildren<Text>()?.text == arg);
        // A Toggle is clicked through the host instead of being invoked.
        if (toggle != null) { Host.Click(toggle.gameObject); return; }
        // Otherwise the argument is a public method name with at most one value, such as "f_Play2"
        // or "f_Pause true".
        var p = arg.Split(' ', 2);
        foreach (var mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            var m = mb.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(mi => mi.Name == p[0] && mi.GetParameters().Length == p.Length - 1);
            if (m == null) continue;
            // The value text is converted to the method's single parameter type, so "true" becomes
            // a bool. A null args array calls a method that takes no parameters.
            var args = p.Length > 1 ? new[] { Convert.ChangeType(p[1], m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) } : null;
            m.Invoke(mb, args);
            Host.Frame();
            // Only the first MonoBehaviour that has a matching method is called.
            return;
        }
        throw new Exception("no button or handler " + arg);
    }

    static void Show(GameObject go)
    {
        var t = go.transform.position;
        // The position printed is in world space, while the scale is the local x only.
        string s = go.name + ": active " + go.activeInHierarchy + ", position " + t.x + " " + t.y + " " + t.z + ", scale " + go.transform.localScale.x;
        if (go.transform is RectTransform rt) s += ", size " + rt.sizeDelta.x + " " + rt.sizeDelta.y;
        var sr = go.GetComponent<SpriteRenderer>();
        var img = go.GetComponent<Image>();
        // When an object has both a SpriteRenderer and an Image, the SpriteRenderer's sprite is
        // printed.
        var sprite = sr != null ? sr.sprite : img != null ? img.sprite : null;
        if (sprite != null) s += ", sprite " + sprite.name;
        if (sr != null) s += (sr.enabled ? "" : ", hidden") + ", colour " + sr.color;
        if (img != null) s += ", colour " + img.color;
        var text = go.GetComponent<Text>();
        if (text != null) s += ", text " + text.text + ", colour " + text.color;
        var mesh = go.GetComponent<TextMesh>();
        if (mesh != null) s += ", text " + mesh.text + ", colour " + mesh.color;
        foreach (var a in go.GetComponents<AudioSource>()) s += ", audio " + (a.clip != null ? a.clip.name : "none") + " volume " + a.volume;
        Host.Print(s);
        // This searches the object and its children, inactive ones included, so it finds the
        // Animator that Person puts on child 0.
        var anim = go.GetComponentInChildren<Animator>(true);
        if (anim != null) Host.Print(go.name + ": animator " + (anim.enabled ? "" : "(disabled) ") + anim.State + " " + string.Join(" ", anim.Parameters.Select(kv => kv.Key + "=" + kv.Value)));
    }
}
