// Stand-in for UnityEngine.SceneManagement: scenes are built from the layout file; loading replaces every object
// that DontDestroyOnLoad did not keep.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public bool isLoaded => name != null;
        public int buildIndex => Layout.SceneIndex(name);
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return new Scene { name = Engine.SceneName }; }

        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName, null); }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(Layout.SceneName(sceneBuildIndex)); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            Engine.RequestScene(sceneName, op);
            return op;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(Layout.SceneName(sceneBuildIndex)); }

        internal static void RaiseSceneLoaded(string name)
        {
            sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);
        }
    }
}
