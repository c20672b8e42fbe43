/*
 * Plays the driving cutscene on the shop street, then loads either the shop interior or, once
 * C_Scene3Controll._win is set, LivingRoom2. The static _numShop picks which of three shop
 * backgrounds is shown and keeps its value for C_Scene4Controll after this scene is unloaded.
 * Update sends Escape to the main menu. Once PlayerPrefs "Win" is at least 3, a click outside any
 * UI element skips to the same scene the cutscene would load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Scene2Controll : MonoBehaviour
{
    public static int _numShop = 0;
    public C_Person mv_peppa;
    public C_Person mv_george;

    GameObject bg;

    public C_Fade mv_Fade;

    public AudioSource sound;
    public List<Sprite> ml_Background = new List<Sprite>();
    public List<GameObject> ml_music = new List<GameObject>();
    public List<GameObject> ml_sound = new List<GameObject>();
    public List<AudioClip> ml_clip = new List<AudioClip>();

    void Awake()
    {
        // Random.Range with ints excludes its upper bound, so this gives 0, 1 or 2. Awake runs
        // before Start, so the value is set before f_CutScene advances it.
        _numShop = Random.Range(0, 3);
    }
    
    void Start()
    {
        C_SoundControll.f_OnMusic(ml_music);
        C_SoundControll.f_OnSound(ml_sound);

        bg = GameObject.Find("bg");
        StartCoroutine(f_CutScene());
    }

    IEnumerator f_CutScene()
    {
        if (!C_Scene3Controll._win)
        {
            // Advances cyclically through 0..2, so a start of 2 becomes 0 and a start of 1 becomes
            // 2.
            if (_numShop == 2)
            {
                _numShop = 0;
            }
            else
            {
                _numShop++;
            }
            bg.GetComponent<SpriteRenderer>().sprite = ml_Background[_numShop];
        }
        else
        {
            // Index 3 is the post-win background, so ml_Background needs at least four sprites.
            bg.GetComponent<SpriteRenderer>().sprite = ml_Background[3];
        }
        C_AudioController.f_Sound(ml_clip[0], sound);
        mv_peppa.Animation.SetBool("car_idle", true);
        mv_george.Animation.SetBool("car_idle", true);
        yield return new WaitForSeconds(0.8f);
        mv_peppa.Animation.SetBool("car_out", true);
        mv_george.Animation.SetBool("car_out", true);
        // With the earlier 0.8 s wait, the cutscene lasts 6.5 s before the next scene loads.
        yield return new WaitForSeconds(5.7f);
        if (!C_Scene3Controll._win)
        {
            OBTAVEL.SceneLoader.SwitchToScene(OBTAVEL.Scenes.shop_inside, OBTAVEL.SceneManagement.TransitionMethod.Instant, -1, UnityEngine.SceneManagement.LoadSceneMode.Single);
        }
        else
        {
            OBTAVEL.SceneLoader.SwitchToScene(OBTAVEL.Scenes.LivingRoom2, OBTAVEL.SceneManagement.TransitionMethod.Instant, -1, UnityEngine.SceneManagement.LoadSceneMode.Single);
        }
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OBTAVEL.SceneLoader.SwitchToScene(OBTAVEL.Scenes.MainMenu, OBTAVEL.SceneManagement.TransitionMethod.Instant, -1, UnityEngine.SceneManagement.LoadSceneMode.Single);
            return;
        }
        // GetInt returns 0 when "Win" was never saved, so skipping stays off until a value of 3 or
        // more is stored. Clicks over UI elements are ignored.
        if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject() && PlayerPrefs.GetInt("Win") >= 3 && Input.GetMouseButtonDown(0))
        {
            if (!C_Scene3Controll._win)
            {
                OBTAVEL.SceneLoader.SwitchToScene(OBTAVEL.Scenes.shop_inside, OBTAVEL.SceneManagement.TransitionMethod.Instant, -1, UnityEngine.SceneManagement.LoadSceneMode.Single);
            }
            else
            {
                OBTAVEL.SceneLoader.SwitchToScene(OBTAVEL.Scenes.LivingRoom2, OBTAVEL.SceneManagement.TransitionMethod.Instant, -1, UnityEngine.SceneManagement.LoadSceneMode.Single);
            }
        }
    }
}
