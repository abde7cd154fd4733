// Stand-in for the Unity engine: the UI components that the game's scripts call. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public float fillAmount = 1;
        public Color color;
    }
}
