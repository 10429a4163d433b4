/*
 * Plays the apply-button click sound on every change of the sibling slider's value, ignoring the
 * value itself.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class SESlider : MonoBehaviour
{
    private void Start()
    {
        GetComponent<Slider>().onValueChanged.AddListener(this.PlayButtonClick);
    }

    public void PlayButtonClick(float value)
    {
        SEController.ClickApplyButton();
    }
}
