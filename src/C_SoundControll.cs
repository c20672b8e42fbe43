/*
 * Keeps the music and sound switches and sets the volume of given sources from them: 0.5 when on,
 * 0 when off. Each f_On* call first reloads both flags, music from the MUSIC group's mute and
 * sound from the on_sound key, which defaults to on.
 */
using System.Collections.Generic;
using UnityEngine;

public static class C_SoundControll {

	public const string SoundKey = "on_sound";

	public static bool on_music = true, on_sound = true;

	// Loads the kept state: music from the MUSIC group's mute, sound from PlayerPrefs.
	public static void f_SetEnabled() {
		on_music = !OBTAVEL.AudioController.GetGroup(OBTAVEL.StreamGroup.MUSIC).IsMuted();
		on_sound = PlayerPrefs.GetInt(SoundKey, 1) == 1;
	}

	public static void f_OnMusic(List<GameObject> ml_music) {
		f_SetEnabled();
		f_SetVolume(ml_music, on_music);
	}

	public static void f_OnSound(List<GameObject> ml_sound) {
		f_SetEnabled();
		f_SetVolume(ml_sound, on_sound);
	}

	static void f_SetVolume(List<GameObject> ml_obj, bool on) {
		foreach (GameObject gmo in ml_obj)
			foreach (AudioSource source in gmo.GetComponents<AudioSource>())
				source.volume = on ? 0.5f : 0f;
	}
}
