/*
 * Prepares the title screen in Start. It applies the saved BGM and SE volumes, starts the title
 * music and then applies the saved window mode and size.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// タイトル画面の管理
/// </summary>
public class TitleManager : MonoBehaviour
{
    private void Start()
    {
        InitializeSound();
        InitializeWindow();
    }

    /// <summary>
    /// サウンドの初期化
    /// </summary>
    private void InitializeSound()
    {
        //BGM
        BGMController.SetBGMVolume(SettingSaveUtils.GetBGMVolume());
        // The volume is set before playback starts, so the music begins at the saved level.
        BGMController.PlayBgm01();

        //SE
        SEController.SetSEVolume(SettingSaveUtils.GetSEVolume());
    }

    /// <summary>
    /// ウィンドウの設定の初期化
    /// </summary>
    private void InitializeWindow()
    {
        WindowUtils.SetResolution(SettingSaveUtils.GetWindowMode(), SettingSaveUtils.GetWindowSize());
    }
}
