/*
 * Persists user settings (language, BGM and SE volume, window mode and window size) as separate
 * keys in SettingSaveData.es3. Each getter first writes a default when its key is missing and then
 * loads from the file. The first read therefore also stores that default.
 */
using UnityEngine;

//設定の保存ユーティリティ（静的クラス)
public static class SettingSaveUtils
{
    private const string filePath = "SettingSaveData.es3";

    public static void SetLanguage(Constants.CLanguage cLanguage)
    {
        ES3.Save("Language", cLanguage, filePath);
    }

    public static void SetBGMVolume(float bgmVolume)
    {
        ES3.Save("BGMVolume", bgmVolume, filePath);
    }

    public static void SetSEVolume(float seVolume)
    {
        ES3.Save("SEVolume", seVolume, filePath);
    }

    public static void SetWindowMode(Constants.CWindowMode cWindowMode)
    {
        ES3.Save("WindowMode", cWindowMode, filePath);
    }

    public static void SetWindowSize(Constants.CWindowSize cWindowSize)
    {
        ES3.Save("WindowSize", cWindowSize, filePath);
    }

    public static Constants.CLanguage GetLanguage()
    {
        SettingConfig settingConfig = SettingConfig.Instantiate();
        // The default language follows the OS language. Japanese gives JA, Chinese or
        // ChineseSimplified gives CHS, and English or any other language, ChineseTraditional
        // included, gives EN.
        if (ES3.KeyExists("Language", filePath) == false)
        {
            if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                SetLanguage(Constants.CLanguage.JA);
            }
            else if (Application.systemLanguage == SystemLanguage.English)
            {
                SetLanguage(Constants.CLanguage.EN);
            }
            else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified)
            {
                SetLanguage(Constants.CLanguage.CHS);
            }
            else
            {
                SetLanguage(Constants.CLanguage.EN);
            }
        }

        return ES3.Load<Constants.CLanguage>("Language", filePath);
    }

    public static float GetBGMVolume()
    {
        SettingConfig settingConfig = SettingConfig.Instantiate();
        if (ES3.KeyExists("BGMVolume", filePath) == false)
        {
            // The BGM default comes from SettingConfig.defaultBgmVolume. Volumes are stored as
            // passed, with no range check here.
            SetBGMVolume(settingConfig.defaultBgmVolume);
        }

        return ES3.Load<float>("BGMVolume", filePath);
    }

    public static float GetSEVolume()
    {
        SettingConfig settingConfig = SettingConfig.Instantiate();
        if (ES3.KeyExists("SEVolume", filePath) == false)
        {
            // The SE default comes from SettingConfig.defaultSEVolume and is kept apart from the
            // BGM key, so each volume can be missing on its own.
            SetSEVolume(settingConfig.defaultSEVolume);
        }

        return ES3.Load<float>("SEVolume", filePath);
    }

    public static Constants.CWindowMode GetWindowMode()
    {
        SettingConfig settingConfig = SettingConfig.Instantiate();
        if (ES3.KeyExists("WindowMode", filePath) == false)
        {
            // Window defaults also come from SettingConfig. The mode and size keys are
            // independent, so one can exist without the other.
            SetWindowMode(settingConfig.defaultWindowMode);
        }

        return ES3.Load<Constants.CWindowMode>("WindowMode", filePath);
    }

    public static Constants.CWindowSize GetWindowSize()
    {
        SettingConfig settingConfig = SettingConfig.Instantiate();
        if (ES3.KeyExists("WindowSize", filePath) == false)
        {
            SetWindowSize(settingConfig.defaultWindowSize);
        }

        return ES3.Load<Constants.CWindowSize>("WindowSize", filePath);
    }
}
