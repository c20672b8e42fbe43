/*
 * Plays the homecoming cutscene. After a start clip and the music setup, three characters walk or
 * run to fixed x positions with linear DOTween moves while mv_mother sits. A short voiced exchange
 * follows, then the Final scene loads. Each animation change sets the new action on before turning
 * the old one off. Update sends Escape to the main menu and, once PlayerPrefs "Win" is at least 3,
 * lets a click outside UI jump straight to Final.
 */
using Assets._Scripts.All;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Scene5Controll : MonoBehaviour
{
    public C_Person mv_peppa;
    public C_Person mv_mother;
    public C_Person mv_father;
    public C_Person mv_george;

    public C_Fade mv_Fade;

    public AudioSource sound;
    public List<GameObject> ml_music = new List<GameObject>();
    public List<GameObject> ml_sound = new List<GameObject>();
    public List<AudioClip> ml_clip = new List<AudioClip>();

    void Start()
    {
        C_AudioController.f_Sound(ml_clip[0], sound);
        C_SoundControll.f_OnMusic(ml_music);
        C_SoundControll.f_OnSound(ml_sound);

        StartCoroutine(f_CutScene());
    }

    IEnumerator f_CutScene()
    {
        // Only the Russian language gets this extra call before the characters start moving.
        if (C_AudioController._local.Equals(Languages.Language.Russian))
        {
            C_AudioController.f_PappaBackWithTheShopping(null);
        }
        mv_mother.f_Animation(C_Enums.Action.Sit, true);
        mv_george.f_Animation(C_Enums.Action.Walk, true);
        mv_peppa.f_Animation(C_Enums.Action.Run, true);
        mv_father.f_Animation(C_Enums.Action.Walk, true);
        // The three moves run in parallel: mv_george and mv_peppa take 4 s and mv_father takes 5.5
        // s. Each OnComplete switches that character to its resting action.
        mv_george.transform.DOMoveX(-1, 4).SetEase(Ease.Linear).OnComplete(delegate
        {
            mv_george.f_Animation(C_Enums.Action.Idle, true);
            mv_george.f_Animation(C_Enums.Action.Walk, false);
        });
        mv_peppa.transform.DOMoveX(7.22f, 4).SetEase(Ease.Linear).OnComplete(delegate
        {
            mv_peppa.f_Animation(C_Enums.Action.Idle, true);
            mv_peppa.f_Animation(C_Enums.Action.Run, false);
            // Negating the x scale mirrors mv_peppa so it faces the other way after arriving.
            mv_peppa.transform.localScale = new Vector3(-mv_peppa.transform.localScale.x, mv_peppa.transform.localScale.y, mv_peppa.transform.localScale.z);
        });
        mv_father.transform.DOMoveX(-5.9f, 5.5f).SetEase(Ease.Linear).OnComplete(delegate
        {
            mv_father.f_Animation(C_Enums.Action.Stay, true);
            mv_father.f_Animation(C_Enums.Action.Walk, false);
        });
        // This wait matches the longest move (5.5 s), so all three have stopped before the
        // dialogue begins.
        yield return new WaitForSeconds(5.5f);
        if (!C_AudioController.notAllowedLang.Contains(C_AudioController._local))
        {
            // Languages in notAllowedLang skip this narration. The result is yielded like the
            // voice lines below before the next step runs.
            yield return OBTAVEL.Audio.AudioControllerBase.PlayVoice("dp - Hippo Pepa and her Dad bought carnival costumes", 1f, false);
        }
        // mv_peppa shows Talk only around its line and then returns to Idle. mv_mother does the
        // same with SitTalk and Sit around the reply.
        mv_peppa.f_Animation(C_Enums.Action.Talk, true);
        mv_peppa.f_Animation(C_Enums.Action.Idle, false);
        yield return OBTAVEL.Audio.AudioControllerBase.PlayVoice("pp - Mom, look what we have bought", 1f, false);
        mv_peppa.f_Animation(C_Enums.Action.Idle, true);
        mv_peppa.f_Animation(C_Enums.Action.Talk, false);
        mv_mother.f_Animation(C_Enums.Action.SitTalk, true);
        mv_mother.f_Animation(C_Enums.Action.Sit, false);
        yield return OBTAVEL.Audio.AudioControllerBase.PlayVoice("mp - Excellent", 1f, false);
        mv_mother.f_Animation(C_Enums.Action.Sit, true);
        mv_mother.f_Animation(C_Enums.Action.SitTalk, false);
        OBTAVEL.SceneLoader.SwitchToScene(OBTAVEL.Scenes.Final, OBTAVEL.SceneManagement.TransitionMethod.Instant, -1, UnityEngine.SceneManagement.LoadSceneMode.Single);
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
            OBTAVEL.SceneLoader.SwitchToScene(OBTAVEL.Scenes.Final, OBTAVEL.SceneManagement.TransitionMethod.Instant, -1, UnityEngine.SceneManagement.LoadSceneMode.Single);
        }
    }
}
