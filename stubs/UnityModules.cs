// A stand-in for Unity's UI, scenes and TextMesh Pro.
namespace UnityEngine.UI
{
    public class Button : Component { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        public static System.Collections.Generic.Dictionary<string, System.Action> scenes = [];
        static Scene active;
        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            PlayerLoop.objects.Clear();
            active.name = sceneName;
            // Runs the scene builder at once; Unity finishes LoadScene in the next frame.
            scenes[sceneName]();
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI { public string text; }
}
