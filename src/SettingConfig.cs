/*
 * Default settings as field initial values; Instantiate builds a fresh in-memory instance carrying
 * these code defaults.
 */
using UnityEngine;

/// <summary>
/// 設定の初期値。値はフィールドの初期値で持つ。
/// </summary>
public class SettingConfig : ScriptableObject
{
    public float defaultBgmVolume = 0.5f;
    public float defaultSEVolume = 0.5f;
    public Constants.CWindowMode defaultWindowMode = Constants.CWindowMode.WINDOW;
    public Constants.CWindowSize defaultWindowSize = Constants.CWindowSize.Size_1280_720;

    public static SettingConfig Instantiate()
    {
        return ScriptableObject.CreateInstance<SettingConfig>();
    }
}
