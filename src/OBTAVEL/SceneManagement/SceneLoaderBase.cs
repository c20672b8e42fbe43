/*
 * Switches the game's scenes by their Scenes value; first_scene is where the game starts.
 */
using UnityEngine.SceneManagement;

namespace OBTAVEL.SceneManagement {
	public class SceneLoaderBase {
		public static Scenes first_scene = Scenes.startup;

		///<summary>fade_ms: how long a Fade clears after the switch; -1 for half a second</summary>
		public static void SwitchToScene(Scenes scene, TransitionMethod method = TransitionMethod.Instant, int fade_ms = -1, LoadSceneMode mode = LoadSceneMode.Single) {
			if (method == TransitionMethod.Fade) {
				ServiceFade.FadeScreen(1f, 0f);
				ServiceFade.FadeScreen(0f, fade_ms < 0 ? 0.5f : fade_ms / 1000f);
			}
			SceneManager.LoadScene(scene == Scenes.MainMenu ? "main_menu" : scene.ToString(), mode);
		}

		public static string GetCurrentSceneName() {
			return SceneManager.GetActiveScene().name;
		}
	}
}
