// Stand-in for the Unity engine: scenes by name. Loads happen at the end of the current frame: objects not kept
// (DontDestroyOnLoad) are destroyed, the builder the host registered runs, then "scene: <name>" is printed.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene { public string name; }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Engine.loads.Add(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
        public static Scene CreateScene(string sceneName) { Engine.scenes.Add(sceneName); return new Scene { name = sceneName }; }
        public static bool UnloadScene(string sceneName) { Engine.UnloadNow(sceneName); return true; }
    }
}
