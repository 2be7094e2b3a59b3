// Stand-in for the game engine's scene loading: a load empties the scene at the end of the frame and tells the host.

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static string active = "";
        // Raised once the scene has the new name, so that the host can fill it.
        public static event System.Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) { Engine.nextScene = sceneName; }
        public static Scene GetActiveScene() { return new Scene { name = active }; }

        internal static void Loaded(string name)
        {
            active = name;
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }

        internal static void Reset() { active = ""; sceneLoaded = null; }
    }
}
