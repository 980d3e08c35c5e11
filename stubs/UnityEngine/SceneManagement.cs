// Stand-in for UnityEngine.SceneManagement: one scene, built by the Player; loading it again destroys
// every object (but those kept with DontDestroyOnLoad) at the end of the frame and builds it anew.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get { return Engine.CurrentSceneName; } }
        public int buildIndex { get { return 0; } }
        public bool isLoaded { get { return true; } }
        public bool IsValid() { return true; }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        public static int sceneCount { get { return 1; } }
        public static int sceneCountInBuildSettings { get { return 1; } }

        public static Scene GetActiveScene() { return new Scene(); }

        public static void LoadScene(string sceneName) { Engine.RequestLoad(); }

        public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(); }

        public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.RequestLoad(); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.RequestLoad();
            return new AsyncOperation();
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Engine.RequestLoad();
            return new AsyncOperation();
        }
    }
}
