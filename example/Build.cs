// Scene-building helpers of the example host: objects, components, blank placeholder sprites and clips.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Build
{
    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, string tag = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        if (tag != null) go.tag = tag;
        return go;
    }

    public static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component
    {
        return Obj(name, parent, x, y).AddComponent<T>();
    }

    public static Sprite Spr(string name, int w = 64, int h = 64)
    {
        var s = Sprite.Create(new Texture2D(w, h), new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f));
        s.name = name;
        return s;
    }

    public static List<Sprite> Sprs(params string[] names)
    {
        var l = new List<Sprite>();
        foreach (var n in names) l.Add(Spr(n));
        return l;
    }

    public static AudioClip Clip(string name, float seconds = 1f)
    {
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    public static List<AudioClip> Clips(params string[] names)
    {
        var l = new List<AudioClip>();
        foreach (var n in names) l.Add(Clip(n));
        return l;
    }

    // An object with a SpriteRenderer showing a blank sprite named `sprite` (none if null).
    public static SpriteRenderer SprObj(string name, Transform parent = null, string sprite = null, float x = 0, float y = 0, string tag = null)
    {
        var r = Obj(name, parent, x, y, tag).AddComponent<SpriteRenderer>();
        if (sprite != null) r.sprite = Spr(sprite);
        return r;
    }

    public static AudioSource Source(GameObject go, AudioClip clip = null, bool loop = false)
    {
        var a = go.AddComponent<AudioSource>();
        a.clip = clip;
        a.loop = loop;
        a.volume = 0;
        return a;
    }

    // A character: object with an AudioSource and, as child 0, the Animator (C_Person.Animation, id_anim 0).
    public static C_Person Person(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = Obj(name, parent, x, y);
        Obj("anim", go.transform).AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        return go.AddComponent<C_Person>();
    }

    public static GameObject Canvas(string name = "Canvas")
    {
        var go = Obj(name);
        go.AddComponent<Canvas>();
        return go;
    }

    public static Text TextObj(string name, Transform parent, string text = "", float x = 0, float y = 0)
    {
        var t = Obj(name, parent, x, y).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image ImageObj(string name, Transform parent, string sprite = null, float x = 0, float y = 0)
    {
        var i = Obj(name, parent, x, y).AddComponent<Image>();
        if (sprite != null) i.sprite = Spr(sprite);
        return i;
    }

    // A UI button named `label` with an Image, and a child Text showing `label`.
    public static Button ButtonObj(string label, Transform parent, UnityAction onClick, float x = 0, float y = 0)
    {
        var go = Obj(label, parent, x, y);
        go.AddComponent<Image>();
        var b = go.AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        TextObj("Text", go.transform, label);
        return b;
    }

    // The scene's music and sound objects (an AudioSource each), as the scene controllers' ml_music / ml_sound.
    // Sources start silent; the scene's controller (or C_Sound) sets their volume from the kept settings.
    public static List<GameObject> Music() { return new List<GameObject> { Source(Obj("MusicSource"), Clip("music", 60), true).gameObject }; }
    public static List<GameObject> Sound() { return new List<GameObject> { Source(Obj("SoundSource"), Clip("sound"), true).gameObject }; }

    // A girl dressed by C_PatternClose: `root`/body (SpriteRenderer) holding head, body, thing and two legs;
    // blank sprites "N_1_1" (head), "N_1_2" (body), "N_1_4" (thing) and "N_2" (legs) for each suit N, a position entry per suit.
    public static C_PatternClose Girl(GameObject root, int suits, params int[] dressed)
    {
        var body = Obj("body", root.transform).AddComponent<SpriteRenderer>().transform;
        var d = root.AddComponent<C_PatternClose>();
        d.type = C_Enums.Type.OnPeppa;
        d.mv_head = Obj("head", body); d.mv_body = Obj("dress", body); d.mv_thing = Obj("thing", body);
        foreach (var go in new[] { d.mv_head, d.mv_body, d.mv_thing }) go.AddComponent<SpriteRenderer>();
        for (int i = 0; i < 2; i++) d.ml_leg.Add(SprObj("leg" + i, body).gameObject);
        foreach (int n in dressed)
        {
            d.ml_Top1Items.AddRange(Sprs(n + "_1_1", n + "_1_2", n + "_1_4"));
            d.ml_BottomItems.Add(Spr(n + "_2"));
        }
        for (int i = 0; i < suits; i++) d.ml_OnPeppaPositionItem.Add(new C_Properties { ms_head = Vector2.one, ms_body = Vector2.one, ms_thing = Vector2.one });
        return d;
    }
}
