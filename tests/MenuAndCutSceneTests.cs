/*
 * Plays the game through Program's command runner and judges it by printed lines and by objects
 * found by path. Play resets the host, applies the language and width fields, captures output in a
 * new writer, sets the first-entry flag, clears the win flag and starts at startup. Run then feeds
 * commands and returns all output so far. The language and width fields keep their values between
 * Play calls within a test, so a test changes them before playing again.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// From the start, through the example's scenes and commands: the startup, the main menu, the cut-scenes, the menu's aligner, the sound toggles and the hidden panel's entry.
public class MenuAndCutSceneTests
{
    /// <summary>
    /// Replaced on every Play, so Run, Lines and LastScene only see output since the latest Play.
    /// </summary>
    StringWriter output;
    SystemLanguage language = SystemLanguage.English;
    /// <summary>
    /// At 1280 the menu aligner leaves the panel width alone; the aligner test raises the width to
    /// 1620.
    /// </summary>
    int width = 1280;

    // A fresh start (first entry unless `returning`), then the commands; returns what was printed.
    string Play(bool returning, params string[] commands)
    {
        Host.Reset();
        Application.systemLanguage = language;
        Screen.width = width;
        Host.Out = output = new StringWriter();
        C_DataDownload.first_enter_scene = returning;
        // _win is static and would otherwise carry a win from another test into the ride scenes.
        C_Scene3Controll._win = false;
        Program.Register();
        Host.Start("startup");
        return Run(commands);
    }
    string Play(params string[] commands) => Play(false, commands);

    string Run(params string[] commands)
    {
        foreach (var c in commands) Program.Run(c);
        return output.ToString();
    }

    // The printed lines with that prefix ("scene:", "url:", "sound:", "quit"), in order.
    string[] Lines(string prefix) => output.ToString().Replace("\r", "").Split('\n').Where(l => l.StartsWith(prefix)).ToArray();
    /// <summary>
    /// Substring(7) drops "scene: ", so "scene: main_menu" gives "main_menu". Last throws if no
    /// scene line has been printed.
    /// </summary>
    string LastScene => Lines("scene:").Last().Substring(7);

    static GameObject Find(string path) => GameObject.Find(path);

    [Fact]
    public void StartupOpensTheMenuAfterHalfASecond_RestartRetries_ExitQuits()
    {
        // 0.45 s is still short of the startup delay, and 0.1 s more passes it.
        Play("wait 0.45");
        Assert.Equal("startup", LastScene);
        Run("wait 0.1");
        Assert.Equal(new[] { "scene: startup", "scene: main_menu" }, Lines("scene:"));

        // For a returning start, Restart puts the error panel between y 100 and 449 by 0.4 s, and
        // the menu opens 0.2 s later.
        Play(true, "wait 1", "press Restart", "wait 0.4");
        Assert.Equal("startup", LastScene);
        Assert.InRange(Find("Canvas/ErrorPanel").transform.localPosition.y, 100, 449);
        Run("wait 0.2");
        Assert.Equal("main_menu", LastScene);

        Play(true, "press Exit");
        Assert.Equal("quit", Lines("quit").Single());
    }

    [Fact]
    public void MenuIntroDressesSuit21AndAsksQuitInTheSystemLanguage()
    {
        // The quit prompt follows Application.systemLanguage: English here, and Russian on the
        // second Play.
        Assert.Contains("text: Text: Quit?", Play("wait 3"));
        Assert.Equal("21_1_1", Find("Peppa/body/head").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("21_2", Find("Peppa/body/leg0").GetComponent<SpriteRenderer>().sprite.name);
        foreach (var who in new[] { "Peppa", "George", "Mother", "Father" })
            Assert.True(Find(who + "/anim").GetComponent<Animator>().GetBool("idle"));
        Assert.False(Find("Peppa/anim").GetComponent<Animator>().GetBool("joy"));

        language = SystemLanguage.Russian;
        Assert.Contains("text: Text: Выйти?", Play("wait 1"));
    }

    [Theory]
    [InlineData("Play easy", C_Enums.Level.Easy)]
    [InlineData("Play hard", C_Enums.Level.Hard)]
    public void PlayOpensTheLivingRoomWithTheLevel(string button, C_Enums.Level level)
    {
        // Each play button opens LivingRoom and stores its level in the static
        // C_Scene3Controll.level.
        Play("wait 1", "press " + button);
        Assert.Equal("LivingRoom", LastScene);
        Assert.Equal(level, C_Scene3Controll.level);
    }

    [Fact]
    public void RateAndMoreGamesOpenTheMarket_AddClicks()
    {
        // Rate, More games and Add are three presses, so exactly three click sounds are expected.
        Play("wait 1", "press Rate", "press More games");
        Assert.Equal(new[] { "url: market://details?id=com.example.carnivalapp", "url: market://search?q=pub:Example+Publisher" }, Lines("url:"));
        Run("press Add");
        Assert.Equal(3, Lines("sound: click").Length);
    }

    [Fact]
    public void ExitOpensTheDialog_NoClosesIt_YesQuits()
    {
        // GameObject.Find skips inactive objects, so a null Buttons means the panel is hidden or
        // gone while the dialog is at y 0. No moves the dialog back to 630.
        Play("wait 1", "press Exit", "wait 0.6");
        Assert.Equal(0, Find("Canvas/Menu/ExitDialog").transform.localPosition.y);
        Assert.Null(Find("Canvas/Menu/Buttons"));
        Run("press No", "wait 0.6");
        Assert.Equal(630, Find("Canvas/Menu/ExitDialog").transform.localPosition.y);
        Assert.NotNull(Find("Canvas/Menu/Buttons"));
        Run("press Exit", "wait 0.6", "press Yes");
        Assert.Equal("quit", Lines("quit").Single());
    }

    [Fact]
    public void LivingRoomNarratesAtHomeThenTheCarLeaves_EscapeToMenu_TapSkipsAfterThreeWins()
    {
        // The ride to the shop must start between 4.1 and 4.6 s after the play press.
        var text = Play("wait 1", "press Play easy", "wait 0.1");
        Assert.Equal("bg_home", Find("bg").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Contains("sound: dp - Hippo Dad went with Pepa and Jee to buy carnival costumes", text);
        Assert.DoesNotContain("ride_to_shop", Run("wait 4"));
        Assert.Contains("scene: ride_to_shop", Run("wait 0.5"));

        Play("wait 1", "press Play easy", "key Escape");
        Assert.Equal("main_menu", LastScene);

        // The first tap leaves LivingRoom in place. Once PlayerPrefs "Win" is 3, a tap skips to
        // ride_to_shop.
        Play("wait 1", "press Play easy", "click 0 0");
        Assert.Equal("LivingRoom", LastScene);
        PlayerPrefs.SetInt("Win", 3);
        Run("click 0 0");
        Assert.Equal("ride_to_shop", LastScene);
    }

    [Fact]
    public void RideShowsTheNextShopThenTheShop_OrTheLivingRoomAfterAWin()
    {
        // The ride shows the background one past _numShop, so _numShop 2 gives bg_shop3. The shop
        // opens between 10.5 and 11.1 s after the press.
        Play("wait 1", "press Play easy", "wait 5");
        int shop = C_Scene2Controll._numShop;
        Assert.Equal("bg_shop" + (shop + 1), Find("bg").GetComponent<SpriteRenderer>().sprite.name);
        Assert.DoesNotContain("shop_inside", Run("wait 5.5"));
        Assert.Contains("scene: shop_inside", Run("wait 0.6"));

        Play("wait 1");
        // A win is set up by setting the static _win and loading ride_from_shop directly.
        C_Scene3Controll._win = true;
        UnityEngine.SceneManagement.SceneManager.LoadScene("ride_from_shop");
        Assert.Contains("scene: ride_from_shop", Run("wait 1"));
        Assert.Equal("bg_home", Find("bg").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Contains("scene: LivingRoom2", Run("wait 6"));
        // A fresh play from the menu afterwards still reaches shop_inside.
        Run("key Escape", "wait 1", "press Play easy", "wait 11");
        Assert.Equal("shop_inside", LastScene);
    }

    [Fact]
    public void AlignerWidensThePanelOnAWiderScreenOnly()
    {
        Play("wait 1");
        Assert.Equal(0, ((RectTransform)Find("Canvas/Menu/Buttons").transform).sizeDelta.x);
        width = 1620;
        Play("wait 1");
        var panel = (RectTransform)Find("Canvas/Menu/Buttons").transform;
        Assert.Equal(23.61f, panel.sizeDelta.x, 2);
        // A negative aspect widens the panel as designed (100 x 100) by as much, to the left only.
        panel.sizeDelta = new Vector2(100, 100);
        // aspect and UpdatePanel are private, so reflection is used. -11.81 is half of 23.61, so
        // the panel moves left by half its growth.
        var aligner = typeof(RectTransformAligner);
        aligner.GetField("aspect", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(panel.GetComponent<RectTransformAligner>(), -16 / 9f);
        aligner.GetMethod("UpdatePanel", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel.GetComponent<RectTransformAligner>(), null);
        Assert.Equal(23.61f, panel.sizeDelta.x, 2);
        Assert.Equal(-11.81f, panel.anchoredPosition.x, 2);
    }

    [Fact]
    public void FinalCutSceneAtHomeThenTheFinalScene()
    {
        Play("wait 1");
        // Loaded straight from the menu. The sound list since Play must be exactly these six
        // lines, in this order.
        UnityEngine.SceneManagement.SceneManager.LoadScene("LivingRoom2");
        Run("wait 6");
        Assert.Equal(7.22f, Find("Peppa").transform.position.x, 2);
        Assert.True(Find("Father/anim").GetComponent<Animator>().GetBool("stay"));
        Assert.Equal("LivingRoom2", LastScene);
        Run("wait 7");
        Assert.Equal(new[] { "sound: door", "sound: music", "sound: sound", "sound: dp - Hippo Pepa and her Dad bought carnival costumes", "sound: pp - Mom, look what we have bought", "sound: mp - Excellent" }, Lines("sound:"));
        Assert.Equal("Final", LastScene);
    }

    [Fact]
    public void SoundTogglesAreKeptAcrossScenes()
    {
        // Music and Sound turned off in settings stay off in LivingRoom. Turning Music back on
        // brings the music source to 0.5 while sound stays at 0.
        Play("wait 1", "press Settings", "press Music", "press Sound");
        Assert.Equal("music_off", Find("Canvas/SoundPanel/Music").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal(0, Find("MusicSource").GetComponent<AudioSource>().volume);
        Run("press Play easy", "wait 0.1");
        Assert.Equal(0, Find("MusicSource").GetComponent<AudioSource>().volume);
        Assert.Equal(0, Find("SoundSource").GetComponent<AudioSource>().volume);
        Run("key Escape", "press Settings");
        Assert.Equal("sound_off", Find("Canvas/SoundPanel/Sound").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Run("press Music", "press Play easy", "wait 0.1");
        Assert.Equal(0.5f, Find("MusicSource").GetComponent<AudioSource>().volume);
        Assert.Equal(0, Find("SoundSource").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void TapsOpenThePasswordWindow_1606OpensThePanel_CancelGoesToTheFirstScene()
    {
        Play("wait 1");
        // Seven taps are not enough and the eighth opens a single input field. A wrong code keeps
        // AccessWindow open, while 1606 replaces it with HiddenInfo.
        for (int i = 0; i < 7; i++) Run("click Canvas/Logo");
        Assert.Null(Find("AccessWindow"));
        Run("click Canvas/Logo");
        Assert.NotNull(Object.FindObjectsOfType<UnityEngine.UI.InputField>().SingleOrDefault());
        Run("type 1234");
        Assert.NotNull(Find("AccessWindow"));
        Assert.Null(Find("HiddenInfo"));
        Run("type 1606");
        Assert.Null(Find("AccessWindow"));
        Assert.NotNull(Find("HiddenInfo"));
        Assert.Contains("Rating:<b>Not popular</b>", output.ToString());

        Play("wait 1");
        for (int i = 0; i < 8; i++) Run("click Canvas/Logo");
        // Cancel in the password window goes back to the startup scene.
        Run("press Cancel");
        Assert.Equal("startup", LastScene);
    }
}
