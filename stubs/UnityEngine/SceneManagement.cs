// Stand-in for UnityEngine.SceneManagement: the build's scenes (Engine.SceneNames), built by the Player;
// loading one destroys every object (but those kept with DontDestroyOnLoad) at the end of the frame and
// builds that scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get { return Engine.CurrentSceneName; } }
        public int buildIndex { get { return Engine.CurrentSceneIndex; } }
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
        public static int sceneCountInBuildSettings { get { return Engine.SceneNames.Length; } }

        public static Scene GetActiveScene() { return new Scene(); }

        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }

        public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(sceneBuildIndex); }

        public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.RequestLoad(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.RequestLoad(sceneName);
            return new AsyncOperation();
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Engine.RequestLoad(sceneBuildIndex);
            return new AsyncOperation();
        }
    }
}
