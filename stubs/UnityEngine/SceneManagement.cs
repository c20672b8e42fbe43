// Stand-in for the Unity engine: scenes by name. Loads happen at the end of the current frame: objects not kept
// (DontDestroyOnLoad) are destroyed, the builder the host registered runs, then "scene: <name>" is printed.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public bool isLoaded => name != null && Engine.scenes.Contains(name);
        public bool IsValid() => isLoaded;
        public int buildIndex => -1;
        public GameObject[] GetRootGameObjects() { var n = name; return Engine.Objects().Where(g => g.transform.parent == null && g.scene == n).ToArray(); }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static int sceneCount => Engine.scenes.Count;
        internal static void Loaded(string name, LoadSceneMode mode) => sceneLoaded?.Invoke(new Scene { name = name }, mode);

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.loads.Add((sceneName, mode, null));
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation { isDone = false };
            Engine.loads.Add((sceneName, mode, op));
            return op;
        }
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
        public static bool SetActiveScene(Scene s) { if (!s.isLoaded) return false; Engine.activeScene = s.name; return true; }
        public static Scene GetSceneByName(string name) => new Scene { name = Engine.scenes.Contains(name) ? name : null };
        public static Scene CreateScene(string sceneName) { Engine.scenes.Add(sceneName); return new Scene { name = sceneName }; }
        public static bool UnloadScene(string sceneName) { Engine.UnloadNow(sceneName); return true; }
        public static AsyncOperation UnloadSceneAsync(string sceneName) { Engine.UnloadNow(sceneName); return new AsyncOperation(); }
    }
}
