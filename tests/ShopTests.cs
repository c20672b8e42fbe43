/*
 * Plays the shop and cash box scenes through Program's command runner and checks controller state
 * and printed lines. Begin resets the host, seeds Unity's random generator with 1 so the random
 * draws repeat, clears the static done and win flags and starts the named scene. Item polls for a
 * store item of the wanted part and need that has an enabled collider and stands within 10 units
 * of x 0; it returns null if none appears. Tap clicks at a component's world position.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The costume shop and the cash box, through the example's scene builders and command runner.
public class ShopTests
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so each test gets its own writer.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    void Begin(string scene)
    {
        Host.Reset();
        Host.Out = output;
        UnityEngine.Random.InitState(1);
        C_CashBoxControll._done = C_Scene3Controll._win = false;
        Program.Register();
        Host.Start(scene);
    }

    static C_StoreItem Item(C_Enums.typeItems part, bool need)
    {
        C_StoreItem item = null;
        // The increment, including its 0.5 s wait, runs after every pass, even the one that finds
        // the item. Each call therefore advances at least 0.5 s and at most 200 × 0.5 = 100 s.
        for (int i = 0; i < 200 && item == null; i++, Host.Wait(0.5f))
            item = Object.FindObjectsOfType<C_StoreItem>().FirstOrDefault(it => it.need == need && it.body_part == part
                && it.GetComponent<BoxCollider2D>() is BoxCollider2D box && box.enabled && Mathf.Abs(it.transform.position.x) < 10);
        return item;
    }

    /// <summary>
    /// The invariant culture writes decimals with a dot whatever the machine's culture.
    /// </summary>
    static void Tap(Component c) => Program.Run(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", c.transform.position.x, c.transform.position.y));

    [Fact]
    public void ShopFromTheMenuShowsTheListThenTheRunAndTheEasyLevelKeepsAWornNeededItem()
    {
        Begin("main_menu");
        // Easy play reaches shop_inside within 12 s with the list showing. 8 s later the list is
        // gone and the equipment, clock and speed control are up.
        foreach (var line in new[] { "press Play easy", "wait 12" }) Program.Run(line);
        Assert.Contains("scene: shop_inside", output.ToString());
        var shop = C_Scene3Controll.Instance;
        Assert.True(shop.mv_List.activeSelf);
        Program.Run("wait 8");
        Assert.False(shop.mv_List.activeSelf);
        Assert.True(shop.equipContainer.gameObject.activeSelf && shop.mv_Clock.gameObject.activeSelf && shop.speedControl.activeSelf);
        Program.Run("press Faster");
        Assert.Equal(4, shop.speed);
        // The x of mv_MoveGmo's third child is recorded to show that motion stops while paused and
        // continues after Resume.
        var bars = shop.mv_MoveGmo.transform.GetChild(2);
        float x = bars.position.x;
        Program.Run("press Pause");
        Program.Run("press Pause"); // a second tap changes nothing
        // Waiting 100 s while paused must leave speed at 0 and the bars unmoved.
        Program.Run("wait 100");
        Assert.Equal((0f, x), (shop.speed, bars.position.x));
        Program.Run("press Resume");
        Program.Run("wait 1");
        Assert.Equal(4, shop.speed);
        Assert.True(bars.position.x < x);
        // the clock stood still while paused
        Assert.True(shop.mv_Clock.transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().fillAmount < 0.2f);
        Assert.DoesNotContain("shop_music_last", output.ToString());

        // A needed boots item sets ml_need_obj[2], shows the first child of the fourth equipment
        // slot and plays a praise sound. On Easy, a later unneeded boots item keeps both the flag
        // and the leg sprite.
        Tap(Item(C_Enums.typeItems.boots, true));
        Program.Run("wait 1");
        var shoe = shop.ml_leg[0].GetComponent<SpriteRenderer>().sprite;
        Assert.True(shop.ml_need_obj[2] && shop.equipContainer.GetChild(3).GetChild(0).gameObject.activeSelf);
        Assert.Matches("sound: (pp - Excellent|dp - Well done)", output.ToString());
        Tap(Item(C_Enums.typeItems.boots, false));
        Program.Run("wait 1");
        Assert.True(shop.ml_need_obj[2]);
        Assert.Same(shoe, shop.ml_leg[0].GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void TheFourthNeededItemBringsTheCheckoutAndTheCashBoxOpensWithTheScannedTotal()
    {
        C_Scene3Controll.level = C_Enums.Level.Hard;
        Begin("shop_inside");
        Program.Run("wait 9");
        // One needed item is tapped for each body part in enum order, with a 1 s wait after each.
        foreach (C_Enums.typeItems part in System.Enum.GetValues(typeof(C_Enums.typeItems)))
        {
            Tap(Item(part, true));
            Program.Run("wait 1");
        }
        Assert.True(C_Scene3Controll.Instance.mv_CheckOut.enabled);
        Program.Run("wait 30");
        var text = output.ToString();
        // Values are read after the 11-character "text: Sum: " prefix. The five sums must rise by
        // 3 to 7 each time, for example 4, 9, 13, 20, 25.
        var sums = text.Split('\n').Where(l => l.StartsWith("text: Sum: ")).Select(l => int.Parse(l.Substring(11))).ToList();
        Assert.Equal(5, sums.Count);
        Assert.True(sums.Zip(sums.Skip(1), (a, b) => b - a).All(d => d >= 3 && d <= 7));
        var cashbox = text.IndexOf("scene: cashbox");
        // The cashbox scene must come after the last Sum line and show a Total equal to the fifth
        // sum.
        Assert.True(cashbox > text.LastIndexOf("text: Sum: ") && text.IndexOf("text: Total: " + sums[4], cashbox) > 0);
        Assert.True(C_Scene3Controll._win);
    }

    [Fact]
    public void WhenTheClockRunsOutTheShopClosesAndTheCarBringsAnotherShop()
    {
        Begin("shop_inside");
        // After 80 s the hint flag isPodskazka is set and shop_music_last has not played. The loop
        // then waits up to 100 s for the closing line.
        Program.Run("wait 80");
        Assert.DoesNotContain("shop_music_last", output.ToString());
        Assert.True(C_Scene3Controll.Instance.isPodskazka);
        for (int i = 0; i < 200 && !output.ToString().Contains("closing now"); i++) Program.Run("wait 0.5");
        Program.Run("press Pause"); // a pause while the shop closes does not start the run again
        Program.Run("press Resume");
        Program.Run("wait 16");
        var text = output.ToString();
        Assert.Contains("sound: shop_music_last", text);
        var closed = text.IndexOf("sound: dp - This shop is closing now");
        Assert.True(closed > 0 && text.IndexOf("scene: ride_from_shop") > closed);
        // Equal first and last positions mean the closing line was printed only once, even though
        // a pause and resume came in between.
        Assert.Equal(closed, text.LastIndexOf("sound: dp - This shop is closing now"));
        Assert.Contains("scene: shop_inside", text.Substring(text.IndexOf("scene: ride_from_shop")));
        Assert.False(C_Scene3Controll._win);
    }

    [Theory]
    [InlineData("tray10/10,tray10/10,tray1/1", "Paid: 21")]
    [InlineData("tray10/10,tray10/10,tray10/10", "Paid: 30,Sign: >,Paid: 25,Paid: 23,Paid: 21")]
    public void CashBoxPaysAndReturnsChangeCoinByCoinThenRidesHome(string coins, string texts)
    {
        // Static, so it is set before Begin for the cash box to start with it.
        C_CashBoxControll._money = 21;
        Begin("cashbox");
        foreach (var coin in coins.Split(',')) Program.Run("click " + coin);
        Program.Run("wait 8");
        var text = output.ToString();
        int at = 0;
        // Each text is searched for from where the previous one was found, which enforces the
        // order. "=" and the ride home must come after the last one.
        foreach (var t in texts.Split(',')) Assert.True((at = text.IndexOf("text: " + t, at)) >= 0, t);
        Assert.True(text.IndexOf("text: Sign: =", at) > 0 && text.IndexOf("scene: ride_from_shop", at) > 0);
    }

    [Fact]
    public void CashBoxBlinksTheCoinThatFitsAndEscapeLeavesForTheMenu()
    {
        C_CashBoxControll._money = 7;
        Begin("cashbox");
        var fives = GameObject.Find("tray5").transform;
        Program.Run("wait 4");
        // With 7, tray5's scale dips below 0.9 within 4 s while tray10 stays at 1.
        Assert.True(fives.localScale.x < 0.9f && GameObject.Find("tray10").transform.localScale.x == 1);
        Program.Run("key Escape");
        Program.Run("wait 0.1");
        Assert.Contains("scene: main_menu", output.ToString());
    }
}
