/*
 * Writes the values of both dropdowns to a text field when a button is clicked. If the placeholder
 * dropdown's value is -1, an error message is shown instead.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DropdownSample : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI text;
    [SerializeField] TMP_Dropdown dropdownWithoutPlaceholder;
    [SerializeField] TMP_Dropdown dropdownWithPlaceholder;

    public void OnButtonClick()
    {
        text.text =
            dropdownWithPlaceholder.value > -1 ? "Selected values:\n" + dropdownWithoutPlaceholder.value + " - " + dropdownWithPlaceholder.value :
            "Error: Please make a selection";
    }
}
