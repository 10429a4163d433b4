/*
 * Receives volume values, saves them through SettingSaveUtils and applies them to the matching
 * audio controller right away.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundSettingController : MonoBehaviour
{
    float bgmVolume, seVolume;

    void Awake()
    {
        bgmVolume = SettingSaveUtils.GetBGMVolume();
        seVolume = SettingSaveUtils.GetSEVolume();
    }

    /// <summary>
    /// Both steps use the same value, so the saved volume and the live volume stay equal.
    /// </summary>
    public void SetBGMVolume(float bgmVolume)
    {
        SettingSaveUtils.SetBGMVolume(bgmVolume);
        BGMController.SetBGMVolume(bgmVolume);
    }

    public void SetSEVolume(float seVolume)
    {
        SettingSaveUtils.SetSEVolume(seVolume);
        SEController.SetSEVolume(seVolume);
    }
}
