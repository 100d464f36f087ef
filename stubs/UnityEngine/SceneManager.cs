// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager: LoadSceneAsync runs a scene builder
// registered with EngineHost.RegisterScene. Progress rises over frames and holds at 0.9 while
// allowSceneActivation is false; then the old scene is destroyed, the builder runs and isDone is set.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) { return EngineHost.BeginSceneLoad(sceneName); }
    }
}
