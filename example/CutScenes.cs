// Builders of the cut-scenes: living room (C_Scene4Controll), the rides (C_Scene2Controll), the final living room (C_Scene5Controll), Final.
using UnityEngine;
using static Build;

public static class CutScenes
{
    /// <summary>
    /// The living room and the ride both take these four backgrounds, and each call to Sprs makes a
    /// fresh set of sprites.
    /// </summary>
    static readonly string[] backgrounds = { "bg_shop1", "bg_shop2", "bg_shop3", "bg_home" };

    public static void LivingRoom()
    {
        // The background object gets a SpriteRenderer but no sprite.
        SprObj("bg");
        var c = Add<C_Scene4Controll>("Scene");
        c.car = SprObj("car", null, "car", 4, -2).gameObject;
        c._car = c.car.AddComponent<Animator>();
        // The car's Animator is added but starts disabled.
        c._car.enabled = false;
        // One AudioSource backs both sound and command_zvuk.
        c.sound = c.command_zvuk = Source(c.gameObject);
        c.ml_Background = Sprs(backgrounds);
        c.ml_clip = Clips("car");
        c.ml_music = Music();
        c.ml_sound = Sound();
    }

    /// <summary>
    /// Both ride_to_shop and ride_from_shop use this builder, so those two scenes are built alike.
    /// </summary>
    public static void Ride()
    {
        SprObj("bg");
        var c = Add<C_Scene2Controll>("Scene");
        c.mv_peppa = Person("Peppa", null, -1);
        c.mv_george = Person("George", null, 1);
        c.sound = Source(c.gameObject);
        c.ml_Background = Sprs(backgrounds);
        c.ml_clip = Clips("car");
        c.ml_music = Music();
        c.ml_sound = Sound();
    }

    public static void LivingRoom2()
    {
        SprObj("bg", null, "bg_home");
        var c = Add<C_Scene5Controll>("Scene");
        c.mv_peppa = Person("Peppa", null, 2);
        c.mv_mother = Person("Mother", null, 6);
        c.mv_father = Person("Father", null, 9);
        // George stands at the same x as Father, 9.
        c.mv_george = Person("George", null, 9);
        c.sound = Source(c.gameObject);
        c.ml_clip = Clips("door");
        c.ml_music = Music();
        c.ml_sound = Sound();
    }

    public static void Final()
    {
        // Final has only a background, with no controller and no sound objects.
        SprObj("bg", null, "bg_final");
    }
}
