/*
 * Restores the saved sound-effect volume into its slider on Awake, then each ChangeSliderValue
 * call updates the label and passes the value to the sound setting controller.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using TMPro;

[RequireComponent(typeof(Slider))]
public class SEVolumeSlider : MonoBehaviour
{
    [SerializeField]
    private SoundSettingController soundSettingController;

    [SerializeField]
    private TextMeshProUGUI Text_Value;

    private Slider Slider_SEVolume;

    private void Awake()
    {
        this.Slider_SEVolume = GetComponent<Slider>();
        this.Slider_SEVolume.value = SettingSaveUtils.GetSEVolume();
    }

    public void ChangeSliderValue()
    {
        if(this.Slider_SEVolume == null)
            return;

        this.SetSEMVolume(Slider_SEVolume.value);
        this.soundSettingController.SetSEVolume(Slider_SEVolume.value);
    }

    /// <summary>
    /// A value of 0.8 shows as 80/100, rounded to the nearest whole percent.
    /// </summary>
    public void SetSEMVolume(float value) =>
        this.Text_Value.text = $"{Mathf.RoundToInt(value * 100)}/{Mathf.RoundToInt(100)}";
}
