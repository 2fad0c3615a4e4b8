// Stand-in for Unity's UI components (UnityEngine.UI): plain data that the scripts read and write.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
        public Sprite overrideSprite;
        float fill = 1f;

        /// <summary>
        /// Clamped to 0..1, as Unity does.
        /// </summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp(value, 0f, 1f); }
        }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float minValue;
        public float maxValue = 1f;
        float current;

        /// <summary>
        /// Clamped to minValue..maxValue.
        /// </summary>
        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp(value, minValue, maxValue); }
        }
    }
}
