/*
 * Static wrapper that sends background music requests to the audio manager singleton, so callers
 * pick a track by method instead of by path constant.
 */
using KanKikuchi.AudioManager;
using UnityEngine;

public static class BGMController
{
    /// <summary>
    /// ゲーム中BGMを再生する
    /// </summary>
    public static void PlayBgm01()
    {
        BGMManager.Instance.Play(BGMPath.NATSUYASUMINOTANKEN);
    }

    /// <summary>
    /// ボス戦BGM
    /// </summary>
    public static void PlayBoss()
    {
        BGMManager.Instance.Play(BGMPath.BOSS);
    }

    /// <summary>
    /// BGMを停止する
    /// </summary>
    public static void StopBgm()
    {
        BGMManager.Instance.Stop();
    }

    /// <summary>
    /// Changes the manager's base volume; SoundSettingController calls this right after saving the
    /// same value.
    /// </summary>
    public static void SetBGMVolume(float bgmVolue)
    {
        BGMManager.Instance.ChangeBaseVolume(bgmVolue);
    }
}
