/*
 * The game's scene loader; the calls are SceneLoaderBase's.
 */
namespace OBTAVEL {
	public class SceneLoader : SceneManagement.SceneLoaderBase {
	}
}
