/*
 * Switches the game's scenes by their Scenes value; first_scene is where the game starts.
 */
using UnityEngine.SceneManagement;

namespace OBTAVEL.SceneManagement {
	public class SceneLoaderBase {
		public static Scenes first_scene = Scenes.startup;

		public static void SwitchToScene(Scenes scene, TransitionMethod method = TransitionMethod.Instant, int fade_ms = -1, LoadSceneMode mode = LoadSceneMode.Single) {
			SceneManager.LoadScene(scene == Scenes.MainMenu ? "main_menu" : scene.ToString(), mode);
		}

		public static string GetCurrentSceneName() {
			return SceneManager.GetActiveScene().name;
		}
	}
}
