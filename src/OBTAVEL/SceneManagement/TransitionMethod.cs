/*
 * How SceneLoaderBase switches scenes: at once.
 */
namespace OBTAVEL.SceneManagement {
	public enum TransitionMethod {
		Instant
	}
}
