// Stand-in for Unity's UI: plain components holding what the game's scripts set and read; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color = Color.black;
        public int fontSize;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        private float fill = 1f;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Clamp(value, 0f, 1f); }
        }
    }

    public class Button : Component
    {
        /// <summary>
        /// Only a stored flag that nothing in this class checks, unlike Unity, where a Button that
        /// is not interactable ignores clicks.
        /// </summary>
        public bool interactable = true;
    }

    public class Slider : Component
    {
        public SliderEvent onValueChanged = new SliderEvent();
        public bool interactable = true;
        private float current;
        private float min;
        private float max = 1f;

        public float value
        {
            get { return current; }
            set
            {
                float clamped = Math.Clamp(value, min, Math.Max(min, max));
                if (clamped != current)
                {
                    current = clamped;
                    onValueChanged.Invoke(current);
                }
            }
        }

        public float minValue
        {
            get { return min; }
            set
            {
                min = value;
                this.value = current;
            }
        }

        public float maxValue
        {
            get { return max; }
            set
            {
                max = value;
                this.value = current;
            }
        }

        public class SliderEvent
        {
            private List<Action<float>> listeners = new List<Action<float>>();

            public void AddListener(Action<float> call)
            {
                listeners.Add(call);
            }

            public void RemoveAllListeners()
            {
                listeners.Clear();
            }

            public void Invoke(float value)
            {
                foreach (Action<float> call in listeners.ToArray())
                {
                    call(value);
                }
            }
        }
    }
}
