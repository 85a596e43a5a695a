// Stand-in for the Unity engine's scene loading (UnityEngine.SceneManagement): the host registers each
// scene's builder with Engine.Scenes; loading replaces every object but those kept by DontDestroyOnLoad.
namespace UnityEngine
{
    /// <summary>Its progress rises each frame and stops at 0.9 until allowSceneActivation lets the scene switch.</summary>
    public class AsyncOperation
    {
        internal int scene;
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene };
        public static void LoadScene(int sceneBuildIndex) => Engine.Load(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.loading = new AsyncOperation { scene = sceneBuildIndex };
    }
}
