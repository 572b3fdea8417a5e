// Engine stand-in, not Unity: the UI components the game's scripts set (Text, Image, Button) and
// the scene manager, whose load completes at the end of the frame (see Host.cs).
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Sprite overrideSprite;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Matches the scene's name without regard to case.</summary>
        public static void LoadScene(string sceneName) => Host.RequestLoad(sceneName);
    }
}
