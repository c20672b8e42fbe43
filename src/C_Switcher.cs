using UnityEngine;

public class C_Switcher : MonoBehaviour {

	public bool _move;

	private Vector3 start_pos;
	private bool on_way;

	private void Start() {
		start_pos = transform.localPosition;
	}

	// Rides in with the shelves from its start; at the boy it starts the light-switch event.
	public void f_Move() {
		C_Scene3Controll scene = C_Scene3Controll.Instance;
		if (!on_way) {
			transform.localPosition = start_pos;
			on_way = true;
		}
		transform.Translate(Vector3.left * (scene.speed * Time.deltaTime));
		if (transform.position.x <= scene.mv_George.transform.position.x) {
			_move = false;
			on_way = false;
			scene.StartCoroutine(scene.f_GeorgeSwitchEvent());
		}
	}

	public void f_SwitchOn() {
		GetComponent<Animator>().SetBool("on", true);
	}

	public void f_SwitchOff() {
		GetComponent<Animator>().SetBool("on", false);
	}
}
