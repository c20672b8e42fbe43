/*
 * Runs a change-counting cash desk. The player clicks coins or bills and drops them on the centre
 * panel or back into their slots. After each drop, f_TextChange adds up the values on the centre
 * panel and compares the total with the target amount _money. If the total matches, a fade plays
 * and the next scene loads. If it is too high, f_ReturnDelivery and f_TextChange2 call each other
 * to animate change coins back one at a time. The static fields are shared with InpImage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using OBTAVEL;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class C_CashBoxControll : MonoBehaviour {

	Ray m_ray;
	RaycastHit m_RaycastHit;

	/// <summary>
	/// Static flag that is set while a released item is gliding back to its start point; no new
	/// pick is allowed while it is true.
	/// </summary>
	public static bool make;
	/// <summary>
	/// The item currently held by the mouse, or null; InpImage.f_returnToStart also clears it.
	/// </summary>
	public static InpImage image = null;

	public static bool play_s;

	/// <summary>
	/// Once true, Update stops taking input and stops blinking; it is reset only at the end of
	/// f_NextScene, so it carries over between scenes.
	/// </summary>
	public static bool _done;

	/// <summary>
	/// Target amount. It is read once in Start, so it must be set before this scene loads.
	/// </summary>
	public static int _money; 

	public GameObject mv_TextPanel;
	public GameObject mv_CentrePanel;
	public GameObject mv_BottomPanel;
	public GameObject mv_DeliverySpawn;

	public GameObject mv_WellDone;

	public C_Fade mv_Fade;

	public List<GameObject> ml_money = new List<GameObject>();

	public List<GameObject> ml_music = new List<GameObject>();
	public List<GameObject> ml_sound = new List<GameObject>();

	public List<AudioClip> ml_clip = new List<AudioClip>();

	public AudioSource sound; 
	public AudioSource command_zvuk; 

	private float time;
	/// <summary>
	/// Seconds between blink pulses in f_Blink.
	/// </summary>
	public float period;

	private void Start() {

		time = Time.time;
		C_SoundControll.f_OnMusic(ml_music);
		C_SoundControll.f_OnSound(ml_sound);
		// Text child 2 holds the target and child 0 holds the current sum; later methods parse
		// both back with int.Parse.
		mv_TextPanel.transform.GetChild(2).GetComponent<TextMesh>().text = _money.ToString();
	}
	
	private void Update() {

		if (!_done)
		{
			f_Click();
			f_Blink();
		}
	}

	/// <summary>
	/// Pulses the bottom slot of the largest denomination that still fits the shortfall (target
	/// minus sum): 10, 5 or 2 go to slots 3, 2 and 1, and 1 goes to slot 0. For example, target 17
	/// and sum 5 give a shortfall of 12, so slot 3 pulses. A shortfall of 0 or less pulses nothing.
	/// Each pulse scales to 1 over 0.5 s, then back to 0.8.
	/// </summary>
	private void f_Blink() {

		if (Time.time > time + period)
		{
			var left = int.Parse(mv_TextPanel.transform.GetChild(2).GetComponent<TextMesh>().text) - int.Parse(mv_TextPanel.transform.GetChild(0).GetComponent<TextMesh>().text);
			time = Time.time;
			if (left >= 10) {
				mv_BottomPanel.transform.GetChild(0).GetChild(3).transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.Linear).OnComplete(() => mv_BottomPanel.transform.GetChild(0).GetChild(3).transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.5f).SetEase(Ease.Linear));
			}

			else if (left >= 5 && left < 10) {
				mv_BottomPanel.transform.GetChild(0).GetChild(2).transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.Linear).OnComplete(() => mv_BottomPanel.transform.GetChild(0).GetChild(2).transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.5f).SetEase(Ease.Linear));
			}

			else if (left >= 2 && left < 5) {
				mv_BottomPanel.transform.GetChild(0).GetChild(1).transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.Linear).OnComplete(() => mv_BottomPanel.transform.GetChild(0).GetChild(1).transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.5f).SetEase(Ease.Linear));
			}

			if (left == 1) {
				mv_BottomPanel.transform.GetChild(0).GetChild(0).transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.Linear).OnComplete(() => mv_BottomPanel.transform.GetChild(0).GetChild(0).transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.5f).SetEase(Ease.Linear));
			}
		}
	}
	void f_Click() {

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			SceneLoader.SwitchToScene(Scenes.MainMenu);
		}
		
		// Picks are ignored while the pointer is over a UI element.
		if (!EventSystem.current.IsPointerOverGameObject())
		{
			if (Input.GetMouseButtonDown(0) && !make) {
				m_ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				// Rays are limited to 100 units; the collider tagged "back" leaves to the main
				// menu instead of picking an item.
				if (Physics.Raycast (m_ray, out m_RaycastHit, 100f)) {
					if (m_RaycastHit.collider.CompareTag ("back")) {
						
						SceneLoader.SwitchToScene(Scenes.MainMenu);
					} else {
						image = m_RaycastHit.collider.GetComponent<InpImage> ().f_ScaleUp ();
					}
				}
			}
		}

		if (Input.GetMouseButtonUp (0) && image != null) {
			RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);

			// A release within 15 units of the centre panel counts as paying. The item is
			// reparented there with a random offset, so stacked items stay visible.
			if (Vector3.Distance (image.transform.position, mv_CentrePanel.transform.position) < 15) {
				image.gameObject.transform.parent = mv_CentrePanel.transform;
				image.transform.localPosition = new Vector3 (Random.Range (-3, 3), Random.Range (-0.5f, 0.5f), 0);

				image = null;
				f_TextChange ();
			} else {
				// Any other release sends the item to the slot for its value (1, 2, 5 or 10 map to
				// slot children 0 to 3); other values keep their current parent.
				switch (image.GetComponent<InpImage> ()._ekvivalent) {
					case 1:
						image.gameObject.transform.parent = mv_BottomPanel.transform.GetChild (0).GetChild (0);
						break;
					case 2:
						image.gameObject.transform.parent = mv_BottomPanel.transform.GetChild (0).GetChild (1);
						break;
					case 5:
						image.gameObject.transform.parent = mv_BottomPanel.transform.GetChild (0).GetChild (2);
						break;
					case 10:
						image.gameObject.transform.parent = mv_BottomPanel.transform.GetChild (0).GetChild (3);
						break;
				}

				image.gameObject.transform.localPosition = Vector3.zero + new Vector3 (Random.Range (-0.1f, 0.1f), Random.Range (-0.1f, 0.1f), 0);
				C_CashBoxControll.make = false;
				image = null;
				f_TextChange ();
			}
		}

		if (Input.GetMouseButtonUp(0) && make && !play_s)
		{
			play_s = true;
		}

		// While make is set, the held item is moved toward its start point every frame until
		// InpImage.f_returnToStart clears the flag.
		if (make) {
			image.f_returnToStart ();
		}
	}

	/// <summary>
	/// Adds the _ekvivalent of every item on the centre panel and shows the sum. It then sets the
	/// sign and colour: "&lt;" and yellow means keep paying; "&gt;" and red means change is due for
	/// the difference (target 13 and sum 20 start change of 7); "=" and green means done. The last
	/// two set _done.
	/// </summary>
	private void f_TextChange() {

		mv_TextPanel.GetComponent<SpriteRenderer>().color = Color.yellow;
		var count = 0;
		for (int i = 0; i < mv_CentrePanel.transform.childCount; i++)
		{
			count = count + mv_CentrePanel.transform.GetChild(i).GetComponent<InpImage>()._ekvivalent;
		}

		mv_TextPanel.transform.GetChild(0).GetComponent<TextMesh>().text = count.ToString();

		if (count > int.Parse(mv_TextPanel.transform.GetChild(2).GetComponent<TextMesh>().text))
		{
			_done = true;
			mv_TextPanel.transform.GetChild(1).GetComponent<TextMesh>().text = ">";
			mv_TextPanel.GetComponent<SpriteRenderer>().color = Color.red;
			f_ReturnDelivery(count - (int.Parse(mv_TextPanel.transform.GetChild(2).GetComponent<TextMesh>().text)));
		}
		else if (count < int.Parse(mv_TextPanel.transform.GetChild(2).GetComponent<TextMesh>().text))
		{
			mv_TextPanel.transform.GetChild(1).GetComponent<TextMesh>().text = "<";
			mv_TextPanel.GetComponent<SpriteRenderer>().color = Color.yellow;
		}
		else
		{
			_done = true;
			mv_TextPanel.transform.GetChild(1).GetComponent<TextMesh>().text = "=";
			mv_TextPanel.GetComponent<SpriteRenderer>().color = Color.green; 
			StartCoroutine("f_NextScene");
		}

	}
	/// <summary>
	/// Fades the well-done sprite in by 0.02 alpha per step (about 50 steps), waits one second,
	/// clears _done and loads the ride scene.
	/// </summary>
	private IEnumerator f_NextScene()
	{
		C_AudioController.f_Sound(ml_clip[0],sound);

		SpriteRenderer well = mv_WellDone.GetComponent<SpriteRenderer>();
		

		while (well.color.a < 1)
		{
			well.color += new Color(0, 0, 0, 0.02f);
			yield return new WaitForSeconds(0.005f);
		}


		yield return new WaitForSeconds(1f);
		_done = false;


		SceneLoader.SwitchToScene(Scenes.ride_from_shop);
	}

	/// <summary>
	/// Spawns one change coin, the largest denomination not above delivery (ml_money index 3, 2, 1
	/// or 0 for 10, 5, 2 or 1), at the spawn point. Assigning parent keeps the world position, so
	/// the coin starts at the spawn point and then tweens over 1 s to its slot. When the tween
	/// ends, the value is subtracted and f_TextChange2 continues; change of 7 gives a 5, then a 2.
	/// A delivery of 0 or less spawns nothing.
	/// </summary>
	private void f_ReturnDelivery(int delivery) {

		GameObject temp;

		if (delivery >= 10) {

			temp = Instantiate (ml_money [3]);
			temp.transform.parent = mv_DeliverySpawn.transform;
			temp.transform.localPosition = Vector3.zero;
			temp.transform.parent = mv_BottomPanel.transform.GetChild(0).GetChild(3);
			temp.transform.localScale = Vector3.one;

			temp.transform.DOLocalMove (Vector3.zero, 1f).OnComplete (() => {
				delivery -= 10;
				f_TextChange2 (delivery);
				// Random.Range with ints excludes the upper bound, so this picks clip 4, 5 or 6;
				// ml_clip needs at least seven entries.
				C_AudioController.f_Sound(ml_clip[Random.Range(4,7)], command_zvuk);
			});

		} else if (delivery >= 5 && delivery < 10) {
			
			temp = Instantiate (ml_money [2]);
			temp.transform.parent = mv_DeliverySpawn.transform;
			temp.transform.localPosition = Vector3.zero;
			temp.transform.parent = mv_BottomPanel.transform.GetChild(0).GetChild(2);
			temp.transform.localScale = Vector3.one;

			temp.transform.DOLocalMove (Vector3.zero, 1f).OnComplete (() => {
				delivery -= 5;
				f_TextChange2 (delivery);
				C_AudioController.f_Sound(ml_clip[Random.Range(4,7)], command_zvuk);
			});
			
		} else if (delivery >= 2 && delivery <5) {

			temp = Instantiate (ml_money [1]);
			temp.transform.parent = mv_DeliverySpawn.transform;
			temp.transform.localPosition = Vector3.zero;
			temp.transform.parent = mv_BottomPanel.transform.GetChild(0).GetChild(1);
			temp.transform.localScale = Vector3.one;

			temp.transform.DOLocalMove (Vector3.zero, 1f).OnComplete (() => {
				delivery -= 2;
				f_TextChange2 (delivery);
				C_AudioController.f_Sound(ml_clip[Random.Range(1,4)], command_zvuk);
			});

		} else if (delivery == 1) {

			temp = Instantiate (ml_money[0]);
			temp.transform.parent = mv_DeliverySpawn.transform;
			temp.transform.localPosition = Vector3.zero;
			temp.transform.parent = mv_BottomPanel.transform.GetChild(0).GetChild(0);
			temp.transform.localScale = Vector3.one;

			temp.transform.DOLocalMove (Vector3.zero, 1f).OnComplete (() => {
				delivery -= 1;
				f_TextChange2 (delivery);
				C_AudioController.f_Sound(ml_clip[Random.Range(1,4)], command_zvuk);
				});

		}

	}
	
	/// <summary>
	/// Shows the target plus the change still owed, so the displayed sum falls toward the target.
	/// For example, target 13 with 2 still owed shows 15. At 0 it finishes as a match; otherwise it
	/// spawns the next coin.
	/// </summary>
	void f_TextChange2(int delivery) {

		
		
		if (delivery == 0) {
			mv_TextPanel.transform.GetChild (0).GetComponent<TextMesh> ().text = (int.Parse (mv_TextPanel.transform.GetChild (2).GetComponent<TextMesh> ().text) + delivery).ToString();
			_done = true;
			mv_TextPanel.transform.GetChild (1).GetComponent<TextMesh> ().text = "=";
			mv_TextPanel.GetComponent<SpriteRenderer> ().color = Color.green; 
			StartCoroutine("f_NextScene");
		} else {
			mv_TextPanel.transform.GetChild (0).GetComponent<TextMesh> ().text = (int.Parse (mv_TextPanel.transform.GetChild (2).GetComponent<TextMesh> ().text) + delivery).ToString();
			f_ReturnDelivery(delivery);
		}

	}

}
