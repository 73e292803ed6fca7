// Stand-in for Unity's UI module: the widgets keep their values; the scrollbar fires its change event.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        /// <summary>
        /// Text starts black in this stub; Unity's Graphic colour defaults to white.
        /// </summary>
        public Color color = Color.black;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class CanvasScaler : Behaviour
    {
        public float matchWidthOrHeight;
    }

    public class ScrollRect : Behaviour
    {
        public float horizontalNormalizedPosition;
        public float verticalNormalizedPosition;
    }

    public class Scrollbar : Behaviour
    {
        float barValue;
        public ScrollEvent onValueChanged = new ScrollEvent();

        /// <summary>
        /// Kept within 0..1; a change fires onValueChanged.
        /// </summary>
        public float value
        {
            get { return barValue; }
            set
            {
                value = Math.Clamp(value, 0f, 1f);
                if (value != barValue)
                {
                    barValue = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public class ScrollEvent
        {
            List<Action<float>> listeners = new List<Action<float>>();

            public void AddListener(Action<float> listener)
            {
                listeners.Add(listener);
            }

            internal void Invoke(float value)
            {
                listeners.ForEach(l => l(value));
            }
        }
    }
}
