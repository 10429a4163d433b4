using UnityEngine;
using UnityEngine.SceneManagement;
using UniRx;
using System;

/// <summary>
/// Runs an action on the next frame, for work that must wait until the current frame has finished.
/// </summary>
public static class CoroutineUtils
{
    /// <summary>
    /// WatiForEndOfFrame() の類似処理
    /// フレームの描画が終わってから1フレーム遅れて発火する処理
    /// </summary>
    /// <param name="act">実行したい処理</param>
    public static void CallWaitForEndOfFrame(Action act) =>
        Observable
            .NextFrame()
            .Subscribe(_ => act.Invoke());

    /// <summary>
    /// WatiForEndOfFrame() の類似処理
    /// フレームの描画が終わってから1フレーム遅れて発火する処理
    /// </summary>
    /// <param name="gameObject">
    /// このDisposableを管理するゲームオブジェクト
    /// このゲームオブジェクトが破棄されるときにこのDisposableも破棄される
    /// </param>
    /// <param name="act">実行したい処理</param>
    public static void CallWaitForEndOfFrame(GameObject gameObject, Action act) =>
        Observable
            .NextFrame()
            .Subscribe(_ => act.Invoke())
            .AddTo(gameObject);
}
