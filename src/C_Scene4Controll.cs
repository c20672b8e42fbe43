/*
 * Runs the car's departure cutscene, then loads ride_to_shop. The "LastScene" PlayerPrefs value
 * decides the setup. When it is "Scene1", as the menu stores it, background 3 is used and
 * narration may play first. Otherwise the background matches the shop chosen in
 * C_Scene2Controll._numShop and the car starts at once. Escape and the win-gated click skip work
 * as in the other scene controllers.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Scene4Controll : MonoBehaviour
{
    public AudioSource command_zvuk;
    public Animator _car;
    GameObject bg;

    public C_Fade mv_Fade;
    public GameObject car;

    public AudioSource sound;
    public List<Sprite> ml_Background = new List<Sprite>();
    public List<GameObject> ml_music = new List<GameObject>();
    public List<GameObject> ml_sound = new List<GameObject>();
    public List<AudioClip> ml_clip = new List<AudioClip>();
    void Start()
    {
        C_SoundControll.f_OnMusic(ml_music);
        C_SoundControll.f_OnSound(ml_sound);

        bg = GameObject.Find("bg");
        StartCoroutine("f_CutScene");
    }

    IEnumerator f_CutScene()
    {
        _car.Play("car_startin");
        if (PlayerPrefs.GetString("LastScene")=="Scene1")
        {
            bg.GetComponent<SpriteRenderer>().sprite = ml_Background[3];
            // Languages listed in notAllowedLang skip the narration, so the car starts without a
            // wait.
            if (!C_AudioController.notAllowedLang.Contains(C_AudioController._local))
            {
                float duration = OBTAVEL.AudioController.PlaySound("dp - Hippo Dad went with Pepa and Jee to buy carnival costumes", OBTAVEL.StreamGroup.FX);
                // Waits only half of the returned duration, so the car starts halfway through it.
                yield return new WaitForSeconds(duration / 2);
            }
            _car.enabled = true;
            C_AudioController.f_Sound(ml_clip[0], sound);
        }
        else
        {
            _car.enabled = true;
            C_AudioController.f_Sound(ml_clip[0], sound);
            bg.GetComponent<SpriteRenderer>().sprite = ml_Background[C_Scene2Controll._numShop];
        }

        // In both branches, the car runs for 2.8 s from the point where it is enabled.
        yield return new WaitForSeconds(2.8f);

        // The car is moved to local y 20 just before the scene switch.
        car.transform.localPosition = new Vector3(car.transform.localPosition.x, 20, car.transform.localPosition.z);
        OBTAVEL.SceneLoader.SwitchToScene(OBTAVEL.Scenes.ride_to_shop, OBTAVEL.SceneManagement.TransitionMethod.Instant, -1, UnityEngine.SceneManagement.LoadSceneMode.Single);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OBTAVEL.SceneLoader.SwitchToScene(OBTAVEL.Scenes.MainMenu, OBTAVEL.SceneManagement.TransitionMethod.Instant, -1, UnityEngine.SceneManagement.LoadSceneMode.Single);
            return;
        }
        if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject() && PlayerPrefs.GetInt("Win") >= 3 && Input.GetMouseButtonDown(0))
        {
            OBTAVEL.SceneLoader.SwitchToScene(OBTAVEL.Scenes.ride_to_shop, OBTAVEL.SceneManagement.TransitionMethod.Instant, -1, UnityEngine.SceneManagement.LoadSceneMode.Single);
        }
    }
}
