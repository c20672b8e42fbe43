/*
 * Button handlers that step the shared C_Scene3Controll speed by one, kept within 1 to 10.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class C_InterfaceControll : MonoBehaviour {

	public void f_SpeedUp() {
		if (C_Scene3Controll.Instance.speed < 10) {
			C_Scene3Controll.Instance.speed += 1;
		}
	}

	public void f_SpeedDown() {
		
		if (C_Scene3Controll.Instance.speed > 1 ) {
			C_Scene3Controll.Instance.speed -= 1;
		}
	}
}
