// Stand-in for Unity's SceneManager: loads a scene that the host registered, at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }

        public static Scene GetActiveScene() { return new Scene { name = Engine.sceneName }; }
    }
}
