// Stand-in for TextMeshPro (TMP_Text, TextMeshProUGUI, TMP_FontAsset, TMP_Dropdown, TMP_InputValidator): they hold their values.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";

        public TMP_FontAsset font { get; set; }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_FontAsset : ScriptableObject
    {
    }

    public class TMP_Dropdown : Selectable
    {
        public class DropdownEvent : UnityEvent<int>
        {
        }

        private int currentValue;

        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        public int value
        {
            get { return currentValue; }
            // Any int is kept and reported here; TextMeshPro clamps it to the option indices,
            // which this stub does not have.
            set
            {
                if (value == currentValue)
                {
                    return;
                }
                currentValue = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public abstract class TMP_InputValidator : ScriptableObject
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
