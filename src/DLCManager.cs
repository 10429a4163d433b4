using Steamworks;
using UnityEngine;

/// <summary>
/// 追加コンテンツ（キャロの衣装）の所持確認と、選んだ衣装を保持する。
/// </summary>
public class DLCManager : SingletonMonoBehaviour<DLCManager>
{
    protected override bool dontDestroyOnLoad => true;

    /// <summary>
    /// 追加衣装 (App ID 2222230) を持っているか。ストアに毎回問い合わせる。
    /// </summary>
    public bool DLC_2222230 => SteamApps.BIsDlcInstalled(new AppId_t(2222230));

    /// <summary>
    /// 0 is the original costume, 1 the add-on costume.
    /// </summary>
    public int CaroCostumeNo { get; private set; }

    public void SetCaroCostume(int costumeNo)
    {
        CaroCostumeNo = costumeNo;
    }
}
