/*
 * Tests two shop rules by calling C_Scene3Controll directly, without the scene's own setup. Shop
 * builds a disabled controller, makes it the static Instance and gives it a George whose first
 * child holds an Animator. Each test then adds only the objects its rule reads. The dressing test
 * uses reflection to call the non-public f_DressPerson, first with a needed headdress and then
 * with an unneeded one. The switcher test calls f_Move and advances host frames by hand.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameTests
{
    // A shop whose Start never runs (disabled): only the parts each rule reads.
    static C_Scene3Controll Shop()
    {
        Host.Reset();
        Host.Start("shop_inside");
        var shop = new GameObject("shop").AddComponent<C_Scene3Controll>();
        shop.enabled = false;
        // Any code that finds the shop through the static Instance gets this object rather than
        // one left over from an earlier test.
        C_Scene3Controll.Instance = shop;
        shop.mv_George = new GameObject("george").AddComponent<C_Person>();
        // The child is parented first because the Animator is then added through GetChild(0).
        new GameObject("anim").transform.SetParent(shop.mv_George.transform);
        shop.mv_George.transform.GetChild(0).gameObject.AddComponent<Animator>();
        // The switcher test expects the switcher to finish at or left of this x of -3.
        shop.mv_George.transform.position = new Vector3(-3, 0, 0);
        return shop;
    }

    static GameObject Item(string sprite, bool need)
    {
        var item = new GameObject(sprite);
        item.AddComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), new Vector2(0.5f, 0.5f));
        // The sprite takes the argument's name because the dressing test compares worn sprites by
        // name.
        item.GetComponent<SpriteRenderer>().sprite.name = sprite;
        var store = item.AddComponent<C_StoreItem>();
        // Both items have the same body part and suit number, so they compete for the one head
        // slot.
        store.body_part = C_Enums.typeItems.headdress;
        store.mv_number_suit = 1;
        store.need = need;
        var glow = new GameObject("glow");
        glow.transform.SetParent(item.transform);
        glow.AddComponent<SpriteRenderer>();
        glow.AddComponent<Animator>();
        return item;
    }

    [Theory]
    [InlineData(C_Enums.Level.Easy, "1_1_1", true)]
    [InlineData(C_Enums.Level.Hard, "2_1_1", false)]
    public void EasyLevelKeepsAWornNeededItem(C_Enums.Level level, string worn, bool needed)
    {
        var shop = Shop();
        C_Scene3Controll.level = level;
        shop.mv_head = new GameObject("head");
        shop.mv_head.AddComponent<SpriteRenderer>();
        // A single entry, matching the single slot built under equipContainer below.
        shop.ml_OnPeppaPositionItem = new List<C_Properties> { new C_Properties() };
        shop.poolContainer = new GameObject("PoolItems");
        shop.equipContainer = new GameObject("equip", typeof(RectTransform)).GetComponent<RectTransform>();
        var slot = new GameObject("slot", typeof(RectTransform));
        slot.transform.SetParent(shop.equipContainer);
        new GameObject("mark").transform.SetParent(slot.transform);
        // If f_DressPerson is renamed, GetMethod returns null and Invoke throws.
        var dress = typeof(C_Scene3Controll).GetMethod("f_DressPerson", BindingFlags.Instance | BindingFlags.NonPublic);

        // Order matters: the needed item is worn first, then the unneeded one is offered for the
        // same slot.
        dress.Invoke(shop, new object[] { Item("1_1_1", true) });
        dress.Invoke(shop, new object[] { Item("2_1_1", false) });

        Assert.Equal(worn, shop.mv_head.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(needed, shop.ml_need_obj[0]);
    }

    [Fact]
    public void SwitcherRidesToTheBoyAndStartsTheEventOnce()
    {
        var shop = Shop();
        shop.speed = 30;
        shop.mv_Dark = new GameObject("dark");
        shop.mv_Dark.SetActive(false);
        var sw = new GameObject("switch");
        sw.AddComponent<Animator>();
        shop.mv_switcher = sw.AddComponent<C_Switcher>();
        Host.Frame();
        shop.mv_switcher._move = true;
        int darkOn = 0;
        // f_Move runs only while _move is set. darkOn counts rising edges of mv_Dark, so an event
        // that starts twice makes it 2.
        for (int f = 0; f < 150; f++)
        {
            bool was = shop.mv_Dark.activeSelf;
            if (shop.mv_switcher._move) shop.mv_switcher.f_Move();
            Host.Frame();
            if (!was && shop.mv_Dark.activeSelf) darkOn++;
        }
        // At the end, _move must be cleared, the dark overlay must have been shown once and hidden
        // again, and there must be no logged errors.
        Assert.False(shop.mv_switcher._move);
        Assert.Equal(1, darkOn);
        Assert.False(shop.mv_Dark.activeSelf);
        Assert.True(sw.transform.position.x <= -3);
        Assert.Empty(Host.Errors);
    }
}
