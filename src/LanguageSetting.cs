using UniRx;
using UnityEngine;

/// <summary>
/// 現在の言語。変更は設定ファイルに保存する。
/// </summary>
public class LanguageSetting : SingletonMonoBehaviour<LanguageSetting>
{
    protected override bool dontDestroyOnLoad => true;

    private ReactiveProperty<Constants.CLanguage> rpLanguage;

    public IReadOnlyReactiveProperty<Constants.CLanguage> RPCLanguage => GetRPLanguage();

    public void SetRPCLanguage(Constants.CLanguage cLanguage)
    {
        SettingSaveUtils.SetLanguage(cLanguage);
        GetRPLanguage().Value = cLanguage;
    }

    /// <summary>
    /// Read from the settings file on first use, so it is ready whichever object asks first.
    /// </summary>
    private ReactiveProperty<Constants.CLanguage> GetRPLanguage()
    {
        if (rpLanguage == null)
        {
            rpLanguage = new ReactiveProperty<Constants.CLanguage>(SettingSaveUtils.GetLanguage());
        }
        return rpLanguage;
    }
}
