// Stand-in for Unity's UnityEngine.UI, not Unity's code: the UI components as plain state.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1f;
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class CanvasScaler : Behaviour
    {
        public Vector2 referenceResolution;
    }
}
