/*
 * How SceneLoaderBase switches scenes: at once, or covered by the fade screen that then clears.
 */
namespace OBTAVEL.SceneManagement {
	public enum TransitionMethod {
		Instant,
		Fade
	}
}
