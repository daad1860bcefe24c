// Stand-in for the engine's scene manager (UnityEngine.SceneManagement), which is not in the
// repository: scenes are the host's build list in Engine.Scenes, loaded at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.nextScene = sceneBuildIndex;

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) =>
            Engine.asyncLoad = new AsyncOperation { scene = sceneBuildIndex };

        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
    }
}
