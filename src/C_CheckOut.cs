using UnityEngine;

public class C_CheckOut : MonoBehaviour {

	public TextMesh text;

	// Enabled after the fourth needed item: the cash desk rides in with the shelves and, at the girl, ends the run once.
	private void Update() {
		C_Scene3Controll scene = C_Scene3Controll.Instance;
		transform.Translate(Vector3.left * (scene.speed * Time.deltaTime));
		if (transform.position.x <= scene.mv_Peppa.transform.position.x) {
			enabled = false;
			scene.ChecoutAction();
		}
	}
}
