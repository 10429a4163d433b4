// Stand-in for Unity UI's Selectable, Button and Slider: they hold their values; Slider.value fires onValueChanged when it changes.
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float currentValue;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float value
        {
            get { return currentValue; }
            set
            {
                // Clamps to a fixed range of 0 to 1, whereas Unity's Slider clamps to its minValue
                // and maxValue, which this stub lacks.
                float clamped = Mathf.Clamp(value, 0f, 1f);
                if (clamped == currentValue)
                {
                    return;
                }
                currentValue = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }
}
