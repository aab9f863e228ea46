// Stand-in for Unity's UnityEngine.SceneManagement: scenes are built by the builders registered with EngineHost.RegisterScene.
namespace UnityEngine.SceneManagement
{
    /// <summary>A loaded scene.</summary>
    public struct Scene
    {
        internal Scene(string name) { this.name = name; }

        public string name { get; }
    }

    /// <summary>Loads scenes by name.</summary>
    public static class SceneManager
    {
        /// <summary>Destroys every object not kept with DontDestroyOnLoad, then builds the named scene; not at once:
        /// at the end of the frame when called during one, else at the start of the next.</summary>
        public static void LoadScene(string sceneName) => EngineHost.LoadScene(sceneName);

        public static Scene GetActiveScene() => new Scene(EngineHost.activeScene);
    }
}
