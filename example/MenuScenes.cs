// Builders of the startup scene and the main menu: the objects and fields their scripts read.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class MenuScenes
{
    public static void Startup()
    {
        var canvas = Canvas().transform;
        var d = Add<C_DataDownload>("DataDownload", canvas);
        d.mv_progress = ImageObj("Progress", canvas, "progress").gameObject;
        d.mv_panel_error = Obj("ErrorPanel", canvas);
        // Both buttons call the download component's own handlers, and the error panel is left
        // active here.
        ButtonObj("Restart", d.mv_panel_error.transform, d.f_Restart);
        ButtonObj("Exit", d.mv_panel_error.transform, d.f_Exit);
    }

    public static void MainMenu()
    {
        var canvas = Canvas().transform;
        var m = Add<C_Menu>("Menu", canvas);
        // The exit dialog sits 630 units above the menu and is not deactivated here.
        var dialog = Obj("ExitDialog", m.transform, 0, 630);
        ButtonObj("Yes", dialog.transform, m.f_Yes);
        ButtonObj("No", dialog.transform, m.f_No);
        TextObj("Text", dialog.transform);
        var buttons = Obj("Buttons", m.transform).transform;
        buttons.gameObject.AddComponent<RectTransformAligner>();
        ButtonObj("Play easy", buttons, m.f_Play2);
        ButtonObj("Play hard", buttons, m.f_Play4);
        ButtonObj("Rate", buttons, m.f_Rate);
        ButtonObj("More games", buttons, m.f_Web);
        ButtonObj("Add", buttons, m.f_Add);
        ButtonObj("Exit", buttons, m.f_Exit);
        m.sound = Source(m.gameObject);
        m._clips = Clips("click1", "click2");
        m._clips2 = Clips("play");
        m.mv_georgeObj = Person("George", null, -3);
        m.mv_peppaObj = Person("Peppa", null, -1);
        m.mv_patherObj = Person("Father", null, 1);
        m.mv_motherObj = Person("Mother", null, 3);
        // Girl(root, 46, 21) gives Peppa the sprites of suit 21 only, plus 46 position entries,
        // one per suit.
        m.mv_peppa = Girl(m.mv_peppaObj.gameObject, 46, 21);

        var panel = Obj("SoundPanel", canvas, 0, 0);
        var s = panel.AddComponent<C_Sound>();
        ButtonObj("Sound", panel.transform, s.f_OnSound);
        ButtonObj("Music", panel.transform, s.f_OnMusic);
        s.ml_music = Music();
        s.ml_sound = Sound();
        s.ml_musicSpr = Sprs("music_on", "music_off", "sound_on", "sound_off");
        // The panel starts hidden, so C_Sound reads the settings only when Settings shows it and
        // calls f_Init.
        panel.SetActive(false);
        // This button is added after the panel and its C_Sound exist, because the lambda uses
        // both.
        ButtonObj("Settings", buttons, () => { panel.SetActive(true); s.f_Init(); });

        ImageObj("Logo", canvas, "logo", 0, 300).gameObject.AddComponent<OBTAVEL.HiddenInformation>();
    }
}
