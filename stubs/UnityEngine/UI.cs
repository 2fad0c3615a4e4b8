// Stand-in for Unity's UI components (UnityEngine.UI): plain data that the scripts read and write.
using System;
using System.Collections.Generic;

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
        public class SliderEvent
        {
            readonly List<Action<float>> listeners = new List<Action<float>>();

            public void AddListener(Action<float> call)
            {
                listeners.Add(call);
            }

            internal void Invoke(float value)
            {
                foreach (Action<float> call in listeners.ToArray()) call(value);
            }
        }

        public float minValue;
        public float maxValue = 1f;
        public readonly SliderEvent onValueChanged = new SliderEvent();
        float current;

        /// <summary>
        /// Clamped to minValue..maxValue; a change raises onValueChanged with the new value.
        /// </summary>
        public float value
        {
            get { return current; }
            set
            {
                float clamped = Mathf.Clamp(value, minValue, maxValue);
                if (clamped == current) return;
                current = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }
}
