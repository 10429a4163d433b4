using UnityEngine;

/// <summary>
/// デバッグ用の設定。値はフィールドの初期値で持つ。
/// debugMode が true のとき、CSV は StreamingAssets から直接読まれる。
/// </summary>
public class DebugConfig : ScriptableObject
{
    public bool debugMode = false;

    public static DebugConfig Instantiate()
    {
        return ScriptableObject.CreateInstance<DebugConfig>();
    }
}
