/*
 * The fade screen and loading UI over every scene, kept on the service container: alpha moves to
 * the target given to FadeScreen over its time (0 clear, 1 covered). FindReceiver finds the active
 * object of a type that takes part in a switch (e.g. a banner's lifecycle).
 */
using UnityEngine;

namespace OBTAVEL.SceneManagement {
	public class ServiceFade : MonoBehaviour {
		public float alpha;
		public bool loading;
		float target;
		float speed;

		public static void FadeScreen(float to, float time) {
			ServiceFade fade = ServiceContainer.Get<ServiceFade>();
			fade.target = to;
			if (time > 0f) { fade.speed = Mathf.Abs(to - fade.alpha) / time; } else { fade.alpha = to; }
		}

		public static void ShowLoadingUI() {
			ServiceContainer.Get<ServiceFade>().loading = true;
		}

		public static void HideLoadingUI() {
			ServiceContainer.Get<ServiceFade>().loading = false;
		}

		public static T FindReceiver<T>() where T : Object {
			return FindObjectOfType<T>();
		}

		void Update() {
			alpha = Mathf.MoveTowards(alpha, target, speed * Time.deltaTime);
		}
	}
}
