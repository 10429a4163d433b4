using UnityEngine;

/// <summary>
/// ゲーム終了ボタンの挙動
/// </summary>
public class QuitGameButton : ButtonBase
{
    /// <summary>
    /// 終了ボタンを押した時に呼ばれる
    /// </summary>
    public override void OnClick()
    {
        Application.Quit();
    }
}
