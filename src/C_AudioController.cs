/*
 * Forwards sound playback to OBTAVEL.AudioController, either by clip or by string key, and exposes
 * the current language and a list of disallowed languages.
 */
using UnityEngine;


public class C_AudioController : MonoBehaviour {


    public static System.Collections.Generic.List<Languages.Language> notAllowedLang = new System.Collections.Generic.List<Languages.Language>() { Languages.Language.Arabic };
	
	/// <summary>
	/// Calls Languages.GetLanguage on every read, so the value is never cached.
	/// </summary>
	public static  Languages.Language _local { get { return Languages.GetLanguage(); } }

    void Start () {
		
	}

    public static void f_Sound(AudioClip clip, AudioSource source)
    {

        OBTAVEL.AudioController.PlaySound(clip);
            
    }

	public static void f_PappaBackWithTheShopping(AudioSource audio)
	{
		OBTAVEL.AudioController.PlaySound ("pp - back with the shopping");
	}

}
