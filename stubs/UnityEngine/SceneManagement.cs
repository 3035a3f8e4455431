// Stand-in for Unity's UnityEngine.SceneManagement: records the scene asked for; the player loads it.

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
    }

    public static class SceneManager
    {
        internal static string activeScene = "";
        internal static string pendingScene;

        // Loaded by the player at the start of the next frame.
        public static void LoadScene(string sceneName)
        {
            pendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene(activeScene);
        }
    }
}
