/*
 * Drives the music and sound-effect toggle buttons. f_Init reads the saved flags from
 * C_SoundControll, then runs each toggle once so volumes and icons match. Each toggle sets every
 * AudioSource on its listed objects to 0.5 or 0, then inverts its flag so the next call applies
 * the opposite state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class C_Sound : MonoBehaviour
{
    /// <summary>
    /// After each toggle these hold the state the next call will apply: true means the next call
    /// makes that group audible.
    /// </summary>
    public bool on_music, on_sound;
    public List<GameObject> ml_music = new List<GameObject>();
    public List<GameObject> ml_sound = new List<GameObject>();
    /// <summary>
    /// Needs four sprites: 0 music on, 1 music off, 2 sound on, 3 sound off; child 1 shows music,
    /// child 0 shows sound.
    /// </summary>
    public List<Sprite> ml_musicSpr = new List<Sprite>();

    public void f_Init()
    {
        C_SoundControll.f_SetEnabled();

        on_music = C_SoundControll.on_music;
        on_sound = C_SoundControll.on_sound;

        f_OnMusic();
        f_OnSound();

        // The flags are already inverted here, so a saved music-on leaves on_music false and picks
        // sprite 0, matching what f_OnMusic set.
        transform.GetChild(1).GetComponent<Image>().sprite = (on_music) ? ml_musicSpr[1] : ml_musicSpr[0];
        transform.GetChild(0).GetComponent<Image>().sprite = (on_sound) ? ml_musicSpr[3] : ml_musicSpr[2];
    }

    public void f_OnMusic()
    {
        if (on_music)
        {
            GameSettings.EnableMusic(true);
            foreach (GameObject Mus in ml_music)
            {
                for (int i = 0; i < Mus.GetComponents<AudioSource>().Length; i++)
                {
                    Mus.GetComponents<AudioSource>()[i].volume = 0.5f;
                }
            }
            on_music = false;
            transform.GetChild(1).GetComponent<Image>().sprite = ml_musicSpr[0];
        }
        else
        {
            GameSettings.EnableMusic(false);
            foreach (GameObject Mus in ml_music)
            {
                for (int i = 0; i < Mus.GetComponents<AudioSource>().Length; i++)
                {
                    Mus.GetComponents<AudioSource>()[i].volume = 0f;
                }
            }
            on_music = true;
            transform.GetChild(1).GetComponent<Image>().sprite = ml_musicSpr[1];
        }
    }

    public void f_OnSound()
    {
        // Stores the value before it is inverted, so 1 is saved when this call makes sounds
        // audible.
        PlayerPrefs.SetInt(C_SoundControll.SoundKey, on_sound ? 1 : 0);
        if (on_sound)
        {
            foreach (GameObject Mus in ml_sound)
            {
                for (int i = 0; i < Mus.GetComponents<AudioSource>().Length; i++)
                {
                    Mus.GetComponents<AudioSource>()[i].volume = 0.5f;
                }
            }
            on_sound = false;
            transform.GetChild(0).GetComponent<Image>().sprite = ml_musicSpr[2];
        }
        else
        {
            for (int i = 0; i < ml_sound.Count; i++)
            {
                for (int j = 0; j < ml_sound[i].GetComponents<AudioSource>().Length; j++)
                {
                    ml_sound[i].GetComponents<AudioSource>()[j].volume = 0f;
                }
            }
            on_sound = true;
            transform.GetChild(0).GetComponent<Image>().sprite = ml_musicSpr[3];
        }
    }
}
