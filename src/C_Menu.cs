/*
 * Drives the main menu: on load it sets the quit-prompt text for the current language, stores
 * "Scene1" as "LastScene" in PlayerPrefs, clears C_Scene3Controll._win and starts a staggered
 * animation of the four C_Person fields. The public f_ methods are button handlers. Each first
 * passes a random clip and the sound source to C_AudioController.f_Sound. It then sets
 * C_Scene3Controll.level and loads LivingRoom, opens a store page, or runs the quit dialog. The
 * dialog uses child 0 of this transform as the sliding panel and child 1 as the button group,
 * which is hidden while the panel is shown.
 */
using Assets._Scripts.All;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class C_Menu : MonoBehaviour
{
    public C_Fade mv_Fade;
    public C_PatternClose mv_peppa;

    public C_Person mv_georgeObj;
    public C_Person mv_peppaObj;
    public C_Person mv_patherObj;
    public C_Person mv_motherObj;

    public AudioSource sound;
    /// <summary>
    /// The rate, store, add and quit-dialog buttons draw from _clips, and the two play buttons draw
    /// from _clips2. Both lists must be non-empty: Random.Range(0, 0) returns 0, and indexing an
    /// empty list throws.
    /// </summary>
    public List<AudioClip> _clips = new List<AudioClip>();
    public List<AudioClip> _clips2 = new List<AudioClip>();

    void Start()
    {
        f_CheckLang();
        // C_Scene4Controll reads this key to choose its background and optional narration when the
        // ride starts from the menu.
        PlayerPrefs.SetString("LastScene", "Scene1");
        // Reset so that a new game takes the not-won branches in C_Scene2Controll.
        C_Scene3Controll._win = false;
        mv_peppa.f_DressPattern(21);
        // The coroutine is started by its name as a string, so renaming f_StartAction is not
        // caught by the compiler.
        StartCoroutine("f_StartAction");
    }
    
    void Update()
    {
    }
    /// <summary>
    /// Staggers the characters: both parents go Idle at 0 s, mv_peppaObj starts Joy at 0.5 s and
    /// mv_georgeObj at 1.0 s. Each then returns to Idle, mv_peppaObj at 1.25 s and mv_georgeObj at
    /// 1.75 s.
    /// </summary>
    IEnumerator f_StartAction()
    {
        mv_motherObj.f_Animation(C_Enums.Action.Idle, true);
        mv_patherObj.f_Animation(C_Enums.Action.Idle, true);
        yield return new WaitForSeconds(0.5f);
        mv_peppaObj.f_Animation(C_Enums.Action.Joy, true);
        yield return new WaitForSeconds(0.5f);
        mv_georgeObj.f_Animation(C_Enums.Action.Joy, true);
        yield return new WaitForSeconds(0.25f);
        mv_peppaObj.f_Animation(C_Enums.Action.Joy, false);
        mv_peppaObj.f_Animation(C_Enums.Action.Idle, true);
        yield return new WaitForSeconds(0.5f);
        mv_georgeObj.f_Animation(C_Enums.Action.Joy, false);
        mv_georgeObj.f_Animation(C_Enums.Action.Idle, true);
    }
    public void f_Play2()
    {
        C_AudioController.f_Sound(_clips2[UnityEngine.Random.Range(0, _clips2.Count)], sound);
        C_Scene3Controll.level = C_Enums.Level.Easy;
        OBTAVEL.SceneLoader.SwitchToScene(OBTAVEL.Scenes.LivingRoom, OBTAVEL.SceneManagement.TransitionMethod.Instant, -1, UnityEngine.SceneManagement.LoadSceneMode.Single);
     }
    public void f_Play4()
    {
        C_AudioController.f_Sound(_clips2[UnityEngine.Random.Range(0, _clips2.Count)], sound);
        C_Scene3Controll.level = C_Enums.Level.Hard;
        OBTAVEL.SceneLoader.SwitchToScene(OBTAVEL.Scenes.LivingRoom, OBTAVEL.SceneManagement.TransitionMethod.Instant, -1, UnityEngine.SceneManagement.LoadSceneMode.Single);
    }
    public void f_Rate()
    {
        C_AudioController.f_Sound(_clips[UnityEngine.Random.Range(0, _clips.Count)], sound);
        Application.OpenURL("market://details?id="+ "com.example.carnivalapp");
    }
    public void f_Web()
    {
        C_AudioController.f_Sound(_clips[UnityEngine.Random.Range(0, _clips.Count)], sound);
        Application.OpenURL("market://search?q=pub:" + "Example+Publisher");
    }
    public void f_Add()
    {
        C_AudioController.f_Sound(_clips[UnityEngine.Random.Range(0, _clips.Count)], sound);
    }
    public void f_Exit()
    {
        C_AudioController.f_Sound(_clips[UnityEngine.Random.Range(0, _clips.Count)], sound);
        transform.GetChild(1).gameObject.SetActive(false);
        // The buttons are hidden first, then the quit panel slides to local y 0 over 0.5 s.
        transform.GetChild(0).DOLocalMoveY(0, 0.5f);
    }
    public void f_Yes()
    {
        C_AudioController.f_Sound(_clips[UnityEngine.Random.Range(0, _clips.Count)], sound);
        Application.Quit();
    }
    public void f_No()
    {
        C_AudioController.f_Sound(_clips[UnityEngine.Random.Range(0, _clips.Count)], sound);
        // The buttons are reactivated only in OnComplete, once the panel is back at y 630, so they
        // stay inactive while it slides.
        transform.GetChild(0).DOLocalMoveY(630, 0.5f).OnComplete(delegate
        {
            transform.GetChild(1).gameObject.SetActive(true);
        });
    }

    void f_CheckLang()
    {
        // Only RUS and ENG set the prompt; any other value keeps the text already on the Text
        // component.
        switch (Assets._Scripts.All.Localization.Local)
        {
            case Assets._Scripts.All.Local.RUS:
                transform.GetChild(0).GetChild(2).GetComponent<Text>().text = "Выйти?";
                break;
            case Assets._Scripts.All.Local.ENG:
                transform.GetChild(0).GetChild(2).GetComponent<Text>().text = "Quit?";
                break;
        }
    }
    void f_ShowButtons()
    {
        transform.GetChild(1).gameObject.SetActive(true);
    }
}
