/*
 * Restores the saved background-music volume into its slider on Awake, then on each
 * ChangeSliderValue call writes the value to the label and forwards it to the sound setting
 * controller.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using TMPro;

[RequireComponent(typeof(Slider))]
public class BGMVolumeSlider : MonoBehaviour
{
    [SerializeField]
    private SoundSettingController soundSettingController;

    [SerializeField]
    private TextMeshProUGUI Text_Value;

    private Slider Slider_BGMVolume;

    private void Awake()
    {
        this.Slider_BGMVolume = GetComponent<Slider>();
        this.Slider_BGMVolume.value = SettingSaveUtils.GetBGMVolume();
    }

    public void ChangeSliderValue()
    {
        if(this.Slider_BGMVolume == null)
            return;

        this.SetBGMVolume(Slider_BGMVolume.value);
        this.soundSettingController.SetBGMVolume(Slider_BGMVolume.value);
    }

    /// <summary>
    /// Rounds the value times 100 over a fixed 100, so 0.456 shows as 46/100.
    /// </summary>
    public void SetBGMVolume(float value) =>
        this.Text_Value.text = $"{Mathf.RoundToInt(value * 100)}/{Mathf.RoundToInt(100)}";
}
