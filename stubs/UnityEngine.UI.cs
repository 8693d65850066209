// Stand-in for Unity's UI components (namespace UnityEngine.UI): only what src/ uses. Nothing is
// drawn.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
        float fill = 1;
        // Kept within 0..1, as in Unity.
        public float fillAmount
        {
            get => fill;
            set => fill = value < 0 ? 0 : value > 1 ? 1 : value;
        }
    }

    public class Button : Behaviour { }
}
