// A plain stand-in for the Unity engine, written from what src/ calls: scenes.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Host.RequestLoad(sceneName);

        public static Scene GetActiveScene() => new Scene { name = Host.scene };

        public static Scene GetSceneByName(string name) => new Scene { name = name };
    }
}
