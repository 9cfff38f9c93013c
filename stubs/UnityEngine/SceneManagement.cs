// Stands in for Unity's engine: SceneManager; loading a scene clears the scene's objects (not DontDestroyOnLoad ones) at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Host.sceneName }; }
        public static void LoadScene(string sceneName) { Host.LoadScene(sceneName); }
    }
}
