/*
 * Drives a round countdown clock for the scene run by C_Scene3Controll. A looping clip starts in
 * Start. When the elapsed game time comes within _attention_time of mv_gametime, Update swaps to a
 * second looping clip and starts the f_Attention pulse. f_Rotate must be started as a coroutine;
 * it advances the hand and the fill once per second and holds while the game is paused.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using OBTAVEL.Audio;
using UnityEngine;
using UnityEngine.UI;

public class C_Clock : MonoBehaviour {

	public bool _attention;
	public bool _stop;

	private PlayingSound mainAudioSource;

	public float _attention_time;
	
	/// <summary>
	/// Set in Start; the last instance to start wins.
	/// </summary>
	public static C_Clock Instance;


	private float duration = 0.5f;
	
	public List<AudioClip> ml_clips = new List<AudioClip>();

	public void Start() {

		Instance = this;

		// The handle is kept so that Update can swap the clip and OnDisable can stop it.
		mainAudioSource = AudioControllerBase.Play(ml_clips[0]).Volume(0.5f).Loop(true).Start();

	}
	
	private void Update() {

		// _attention keeps this branch to a single run.
		if (!_stop && !_attention && !C_Scene3Controll.Instance.isPaused && (Time.time - C_Scene3Controll.Instance.mv_start_game_time) > (C_Scene3Controll.Instance.mv_gametime - _attention_time)) {
			mainAudioSource.Stop();
			mainAudioSource = AudioControllerBase.Play(ml_clips[1]).Volume(0.5f).Loop(true).Start();

			_attention = true;
			f_Attention ();
		}
	}

	private void OnDisable()
	{
		mainAudioSource.Stop();
	}

	public IEnumerator f_Rotate() {

		// The steps are per second, so the fill reaches 1 after mv_gametime seconds; 60 seconds
		// gives 6 degrees and 1/60 per tick.
		float angleStep = 360f / (C_Scene3Controll.Instance.mv_gametime); 
		float fillStep = 1f / C_Scene3Controll.Instance.mv_gametime ;

		
		Image fill = transform.GetChild (1).GetComponent<Image> ();
		Transform hand = transform.GetChild (2);

		while (!_stop && fill.fillAmount < 1) {
			
			hand.localEulerAngles -= new Vector3(0f,0f,angleStep); 
			fill.fillAmount += fillStep;
			yield return new WaitForSeconds (1f);
			while (C_Scene3Controll.Instance.isPaused)
				yield return new WaitForEndOfFrame ();
		}
	}

	/// <summary>
	/// Scales to 1.1 times 0.4, then to 0.9 times 0.4 over 1 s, and repeats until _stop is set or
	/// the fill is full. After the first upswing the scale is no longer 0.4, so duration becomes 1
	/// s for later cycles.
	/// </summary>
	public void f_Attention() {
		
		var start = new Vector3(0.4f, 0.4f, 0.4f);

		transform.DOScale (start + start * 0.1f, duration).SetEase (Ease.Linear).OnComplete (() => {
			if (this.transform.localScale.x != start.x) {
				this.duration = 1f;
			}

			transform.DOScale (start - start*0.1f, 1f).SetEase (Ease.Linear).OnComplete (() => {

				if (!this._stop && this.transform.GetChild(1).GetComponent<Image>().fillAmount < 1) {
					this.f_Attention ();
				}
			});
		});
	}
}
