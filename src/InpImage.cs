/*
 * A clickable money item whose value is _ekvivalent. C_CashBoxControll picks it with f_ScaleUp,
 * which records the return point. C_CashBoxControll then calls f_returnToStart each frame while
 * its make flag is set. On arrival, that method clears the cash box's held item and flags.
 */
using System.Collections.Generic;
using UnityEngine;

public class InpImage : MonoBehaviour {

	/// <summary>
	/// Static, so every instance shares one return point. Each Start overwrites it, and f_ScaleUp
	/// sets it to the picked item's position.
	/// </summary>
	public static Vector3 toStart;

	public int _ekvivalent;

	public List<AudioClip> ml_clip = new List<AudioClip>();

	public static bool make = false;

	private Vector3 start_scale;

	private void Start() {

		toStart = this.transform.position;
		start_scale = this.transform.localScale;
	}

	public InpImage f_ScaleUp() {

		// Random.Range with ints excludes 3, so one of the first three clips plays.
		AudioSource.PlayClipAtPoint(ml_clip[Random.Range(0,3)], Vector3.zero);

		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);

		toStart = transform.position;
		return this;
	}

	public void f_Move() {
		
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		transform.position = Vector3.Lerp(transform.position, new Vector3(ray.origin.x, ray.origin.y, transform.position.z), Time.deltaTime * 10);

	}

	public void f_returnToStart() {

		make = true;

		// Moves at 10 units per second and counts as arrived within 0.05 units. The stored
		// start_scale is restored on arrival.
		transform.position = Vector3.MoveTowards(transform.position, toStart, Time.deltaTime * 10);
		if (Vector3.Distance(transform.position, toStart) < 0.05f) {

			C_CashBoxControll.make = false;
			C_CashBoxControll.image = null;
			transform.localScale = start_scale;

			make = false;

			C_CashBoxControll.play_s = false;
		}
	}

}
