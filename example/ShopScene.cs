// Builder of the costume shop (C_Scene3Controll): movers, shelf prefabs with their slots, pools, the girl and the boy,
// the costume list, the bar of needed items, clock, checkout, switcher, speed/pause buttons and the sound panel.
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static class ShopScene
{
    /// <summary>
    /// Each suit adds one sprite to every top list, one bottom sprite and one position entry.
    /// </summary>
    const int Suits = 46;
    // Top shelf list n holds part parts[n - 1] of every suit: sprite "suit_n_part" (1 head, 2 body, 4 hand); shoes "suit_2".
    static readonly int[] parts = { 1, 2, 4, 4, 1 };

    public static void Build()
    {
        var s = Add<C_Scene3Controll>("Shop");
        s.mv_gametime = 120; s.mv_frequency_need_items = 0.3f; s.speed = 3;
        s.mv_count_floor = 10; s.mv_count_tule = 8; s.mv_count_bottom = 11; s.mv_count_top = 1; s.mv_count_items = 140; s.mv_count_giryas = 10;

        // The five top lists are kept in order, so lists[b] is top list b + 1 and holds part
        // parts[b].
        var lists = new[] { s.ml_Top1Items, s.ml_Top2Items, s.ml_Top3Items, s.ml_Top4Items, s.ml_Top5Items };
        for (int n = 1; n <= Suits; n++)
        {
            // For suit 3 this adds "3_1_1", "3_2_2", "3_3_4", "3_4_4" and "3_5_1".
            for (int b = 0; b < 5; b++) lists[b].Add(Spr(n + "_" + (b + 1) + "_" + parts[b]));
            s.ml_BottomItems.Add(Spr(n + "_2"));
            // Index n - 1 of every list belongs to suit n, which keeps the six sprite lists and
            // the position list aligned.
            s.ml_OnPeppaPositionItem.Add(new C_Properties { mp_head = new Vector2(0, 1), mp_thing = new Vector2(0.5f, 0), mp_leg = new Vector2(0, -1),
                ms_head = Vector2.one, ms_body = Vector2.one, ms_thing = Vector2.one });
        }

        // Movers (children 0/1/2: floor, tule, shelves) and the containers the shop fills.
        s.mv_MoveGmo = Obj("Move");
        // Creation order sets the child indices of the movers, so FloorMove, TuleMove and BarsMove
        // must be created in this order.
        s.mv_Floor_Container = Obj("Floor", Obj("FloorMove", s.mv_MoveGmo.transform).transform);
        s.mv_Tule_Container = Obj("Tule", Obj("TuleMove", s.mv_MoveGmo.transform).transform);
        var bars = Obj("BarsMove", s.mv_MoveGmo.transform).transform;
        s.mv_TopBar = Obj("TopBar", bars);
        s.mv_BottomBar = Obj("BottomBar", bars);
        // Both pools are placed far below, at y = -50.
        Obj("PoolItems", null, 0, -50);
        Obj("PoolGirya", null, 0, -50);

        // Prefabs: kept under an inactive holder; copies come out active.
        var pre = Obj("Prefabs").transform;
        // Deactivating the holder hides every prefab built under it.
        pre.gameObject.SetActive(false);
        s.mv_Floor = Tile("floor", pre, 400, -4.5f);
        s.mv_Tule = Tile("tule", pre, 300, 4);
        var bottom = Obj("bottom", pre, 0, -3);
        // The bottom shelf is a tile 360 pixels wide with three cells.
        Cells(Obj("cols", Tile("shelf", bottom.transform, 360, 0).transform).transform, 3);
        s.ml_BottomBars.Add(bottom);
        for (int b = 0; b < 5; b++)
        {
            var bar = Obj("top" + (b + 1), pre, 0, 2);
            // Each top bar records its list, from bar1 for b = 0 up to bar5 for b = 4.
            bar.AddComponent<C_TopBarItem>().bar = (C_Enums.topItems)b;
            var shelf = Tile("shelf", bar.transform, 300, 0).transform;
            // Only the third bar (b = 2) has an extra "rows" level between its shelf and its rows.
            if (b == 2) shelf = Obj("rows", shelf).transform;
            // The rows × columns layout is 2×2, 1×2, 2×1, 1×2, 2×1 for b = 0 to 4.
            int rows = b == 1 || b == 3 ? 1 : 2, cols = b == 0 || b == 1 || b == 3 ? 2 : 1;
            // Rows sit 1.2 apart, at y = 0.6 and then -0.6. Only the fourth bar (b = 3) puts a
            // "slot" child in each cell.
            for (int r = 0; r < rows; r++)
                foreach (var cell in Cells(Obj("row" + r, shelf, 0, 0.6f - 1.2f * r).transform, cols))
                    if (b == 3) Obj("slot", cell);
            s.ml_TopBars.Add(bar);
        }
        // The item template has no sprite and carries the "item" tag. Its shadow is child 0, the
        // one C_StoreItem colours and animates for the hint.
        var item = SprObj("item", pre, null, 0, 0, "item");
        item.gameObject.AddComponent<C_StoreItem>();
        SprObj("shadow", item.transform).gameObject.AddComponent<Animator>();
        s.mv_TemplateObj = item.gameObject;
        s.mv_Girya = SprObj("girya", pre, "girya", 0, 0, "girya").gameObject;
        s.mv_Girya.AddComponent<C_Girya>();
        s.mv_Girya.AddComponent<BoxCollider2D>();
        // The girya template is made inactive itself as well as sitting under the inactive holder.
        s.mv_Girya.SetActive(false);

        // The girl (Animator on herself) with her parts on "body", the boy (Animator on child 0).
        var peppa = Obj("Peppa", null, -5, -1);
        // The girl's Animator is on her own object, unlike the child-0 Animator that Person
        // builds, and she is given id_anim 1.
        peppa.AddComponent<Animator>();
        s.mv_Peppa = peppa.AddComponent<C_Person>();
        s.mv_Peppa.id_anim = 1;
        var body = SprObj("body", peppa.transform, "peppa_body").transform;
        s.mv_head = SprObj("head", body).gameObject;
        s.mv_body = SprObj("dress", body).gameObject;
        s.mv_thing = SprObj("thing", body).gameObject;
        // She gets two legs, the same layout that Girl builds.
        for (int i = 0; i < 2; i++) s.ml_leg.Add(SprObj("leg" + i, body).gameObject);
        s.mv_George = Person("George", null, -7, -1);

        // The costume list: four frames (head, body, thing, shoes) each showing the part as child 0.
        var list = SprObj("List", null, "list", 0, 0.5f);
        var pattern = list.gameObject.AddComponent<C_PatternClose>();
        pattern.type = C_Enums.Type.OnList;
        var frames = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            var frame = SprObj("frame" + i, list.transform, "frame", 1.2f * i - 1.8f);
            // Each frame starts fully transparent, and only its "part" child becomes the list's
            // slot.
            frame.color = new Color(1, 1, 1, 0);
            frames[i] = SprObj("part", frame.transform).gameObject;
        }
        pattern.mv_head = frames[0]; pattern.mv_body = frames[1]; pattern.mv_thing = frames[2]; pattern.ml_leg.Add(frames[3]);
        // The pattern is given the shop's own list objects, not copies, so both read the same
        // sprite for each suit index.
        pattern.ml_Top1Items = s.ml_Top1Items; pattern.ml_Top2Items = s.ml_Top2Items; pattern.ml_Top3Items = s.ml_Top3Items;
        pattern.ml_Top4Items = s.ml_Top4Items; pattern.ml_Top5Items = s.ml_Top5Items; pattern.ml_BottomItems = s.ml_BottomItems;
        s.mv_List = list.gameObject;

        // The checkout: desk (0: total text, 1: belt, 2: bag, 3: till), scanner (1).
        var checkout = Obj("CheckOut", null, 14, -1);
        s.mv_CheckOut = checkout.AddComponent<C_CheckOut>();
        // It starts disabled. Once it is enabled, C_CheckOut.Update moves it toward Peppa.
        s.mv_CheckOut.enabled = false;
        var desk = Obj("Desk", checkout.transform).transform;
        s.mv_CheckOut.text = Obj("Sum", desk, 0, 1.5f).AddComponent<TextMesh>();
        s.mv_CheckOut.text.gameObject.AddComponent<MeshRenderer>();
        Obj("Belt", desk); Obj("Bag", desk, 3, 0); SprObj("Till", desk, "till", 0, 1.67f);
        Obj("Scanner", checkout.transform, -1, 0);

        s.mv_Cassa = Obj("Cassa", null, 10, -1); s.mv_Cassa.AddComponent<Animator>();
        s.mv_Giraff = Obj("Giraffe", null, 8, 3); s.mv_Giraff.AddComponent<Animator>();
        s.mv_switcher = Obj("Switcher", null, 12, 1).AddComponent<C_Switcher>();
        s.mv_switcher.gameObject.AddComponent<Animator>();
        s.mv_Dark = SprObj("Dark", null, "dark").gameObject;
        // The dark overlay starts hidden.
        s.mv_Dark.SetActive(false);
        s.mv_oblako = SprObj("Cloud", null, "cloud", -4, 2).gameObject;

        // UI, away from the shop floor: the bar of needed items, the clock, speed and pause buttons, the sound panel.
        var canvas = Canvas().transform;
        s.equipContainer = Obj("Equip", canvas, 0, 300).AddComponent<RectTransform>();
        // Four need slots sit 110 apart, at x = -165, -55, 55 and 165, each with a hidden "light"
        // child.
        for (int i = 0; i < 4; i++) Obj("light", ImageObj("need" + i, s.equipContainer, null, 110 * i - 165).transform).SetActive(false);
        s.equipContainer.gameObject.SetActive(false);

        s.mv_Clock = Obj("Clock", canvas, 300, 300).AddComponent<C_Clock>();
        ImageObj("face", s.mv_Clock.transform, "clock");
        // The clock's fill image starts empty.
        ImageObj("fill", s.mv_Clock.transform).fillAmount = 0;
        Obj("arrow", s.mv_Clock.transform);
        s.mv_Clock.ml_clips = Clips("shop_music", "shop_music_last");
        s.mv_Clock._attention_time = 30;
        s.mv_Clock.gameObject.SetActive(false);

        s.speedControl = Obj("SpeedControl", canvas, 0, -300);
        var speed = s.speedControl.AddComponent<C_InterfaceControll>();
        ButtonObj("Faster", s.speedControl.transform, speed.f_SpeedUp, 110);
        ButtonObj("Slower", s.speedControl.transform, speed.f_SpeedDown, -110);
        var panel = Obj("PausePanel", canvas, 0, -500);
        var sound = panel.AddComponent<C_Sound>();
        ButtonObj("Sound", panel.transform, sound.f_OnSound, -110);
        ButtonObj("Music", panel.transform, sound.f_OnMusic, 110);
        // Resume hides the panel and then unpauses.
        ButtonObj("Resume", panel.transform, () => { panel.SetActive(false); s.f_Pause(false); }, 0, -110);
        sound.ml_music = Music();
        sound.ml_sound = Sound();
        sound.ml_musicSpr = Sprs("music_on", "music_off", "sound_on", "sound_off");
        panel.SetActive(false);
        // Pause pauses, shows the panel, then lets C_Sound read the current settings.
        ButtonObj("Pause", s.speedControl.transform, () => { s.f_Pause(true); panel.SetActive(true); sound.f_Init(); }, 330);
        // Hiding the parent also hides its speed and pause buttons.
        s.speedControl.SetActive(false);
    }

    /// <summary>
    /// Builds a sprite object whose blank texture is width × 100 pixels and is named after the
    /// tile.
    /// </summary>
    static GameObject Tile(string name, Transform parent, int width, float y)
    {
        var r = SprObj(name, parent, null, 0, y);
        r.sprite = Spr(name, width, 100);
        return r.gameObject;
    }

    // n slot children of t, 1.1 apart and centred.
    static List<Transform> Cells(Transform t, int n)
    {
        var l = new List<Transform>();
        // The cells are centred, so n = 3 gives x = -1.1, 0, 1.1 and n = 2 gives -0.55 and 0.55.
        for (int c = 0; c < n; c++) l.Add(Obj("cell" + c, t, 1.1f * c - 0.55f * (n - 1)).transform);
        return l;
    }
}
