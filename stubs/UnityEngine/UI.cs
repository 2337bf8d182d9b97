// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.Events): the components keep
// their values; the host taps buttons and moves sliders through onClick and value.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action call) => listeners.Add(call);
        public void Invoke() => listeners.ForEach(l => l());
    }

    public class UnityEvent<T0>
    {
        readonly List<Action<T0>> listeners = new List<Action<T0>>();
        public void AddListener(Action<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg) => listeners.ForEach(l => l(arg));
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public Material material;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Selectable
    {
        /// <summary>
        /// Plain fields here: a new minValue or maxValue does not re-clamp value, as Unity's Slider
        /// does.
        /// </summary>
        public float minValue, maxValue = 1f;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        float mValue;

        // Clamped to minValue..maxValue; a change is sent to onValueChanged
        public float value
        {
            get => mValue;
            set
            {
                // Math.Clamp throws if minValue exceeds maxValue; Unity's Slider does not.
                float clamped = Math.Clamp(value, minValue, maxValue);
                if (clamped == mValue)
                    return;
                mValue = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }
}
