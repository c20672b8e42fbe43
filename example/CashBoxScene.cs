// Builder of the cash box (C_CashBoxControll): the sum panel (paid, sign, total), coins to tap in four trays,
// coin prefabs for the change, the back button, the well-done sign.
using UnityEngine;
using static Build;

public static class CashBoxScene
{
    /// <summary>
    /// Paired by index: tray k holds counts[k] coins of value values[k], so the trays hold 3×1,
    /// 3×2, 2×5 and 3×10, which add up to 3 + 6 + 10 + 30 = 49.
    /// </summary>
    static readonly int[] values = { 1, 2, 5, 10 }, counts = { 3, 3, 2, 3 };

    public static void Build()
    {
        var c = Add<C_CashBoxControll>("CashBox");
        c.mv_TextPanel = SprObj("TextPanel", null, "panel", 0, 3).gameObject;
        Obj("Paid", c.mv_TextPanel.transform, -1).AddComponent<TextMesh>().text = "0";
        Obj("Sign", c.mv_TextPanel.transform).AddComponent<TextMesh>().text = "<";
        Obj("Total", c.mv_TextPanel.transform, 1).AddComponent<TextMesh>();
        c.mv_CentrePanel = Obj("CentrePanel");
        c.mv_BottomPanel = Obj("BottomPanel", null, 0, -4);
        var trays = Obj("Trays", c.mv_BottomPanel.transform).transform;
        var pre = Obj("Prefabs").transform;
        // The holder is inactive, so every coin prefab placed under it stays hidden, while the
        // tray coins show.
        pre.gameObject.SetActive(false);
        for (int k = 0; k < 4; k++)
        {
            // Trays sit 3 units apart starting at -4.5, at x = -4.5, -1.5, 1.5 and 4.5, so they
            // are centred on the bottom panel.
            var tray = Obj("tray" + values[k], trays, 3 * k - 4.5f).transform;
            for (int i = 0; i < counts[k]; i++) Coin(tray, values[k]);
            // ml_money gets one prefab per value, in the order 1, 2, 5, 10.
            c.ml_money.Add(Coin(pre, values[k]));
        }
        // The BoxCollider gives a click something to hit on the back sign.
        SprObj("Back", null, "back", -7, 4, "back").gameObject.AddComponent<BoxCollider>();
        c.mv_DeliverySpawn = Obj("DeliverySpawn", null, 7, 0);
        var well = SprObj("WellDone", null, "well_done", 0, 1);
        // Alpha 0 keeps the sign invisible until its colour is raised.
        well.color = new Color(1, 1, 1, 0);
        c.mv_WellDone = well.gameObject;
        c.ml_music = Music();
        c.ml_sound = Sound();
        c.ml_clip = Clips("well_done", "change1", "change2", "change3", "change4", "change5", "change6");
        // One silent AudioSource on the controller serves as both sound and command_zvuk.
        c.sound = c.command_zvuk = Source(c.gameObject);
        c.period = 3;
    }

    static GameObject Coin(Transform tray, int value)
    {
        var go = SprObj(value.ToString(), tray, "coin" + value).gameObject;
        go.AddComponent<BoxCollider>();
        var coin = go.AddComponent<InpImage>();
        // _ekvivalent holds the coin's value, the same number that names the object and its
        // sprite.
        coin._ekvivalent = value;
        coin.ml_clip = Clips("coin1", "coin2", "coin3");
        return go;
    }
}
