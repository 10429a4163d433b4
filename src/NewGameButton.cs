/*
 * Starts a new game by setting the new-game flag and then loading the Game scene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// はじめからボタンの挙動
/// </summary>
public class NewGameButton : ButtonBase
{
    /// <summary>
    /// はじめからボタンを押した時に呼ばれる
    /// </summary>
    public override void OnClick()
    {
        SingletonMonoBehaviour<SaveDataLoadingManager>.Instance.SetIsNewGame(true);
        LoadSceneUtils.NextScene(Constants.CScene.Game);
    }
}
