using UnityEngine;

/// <summary>
/// タイトルで選んだ「はじめから / つづきから」とプレイ中のセーブスロットを、ゲームシーンへ引き継ぐ。
/// </summary>
public class SaveDataLoadingManager : SingletonMonoBehaviour<SaveDataLoadingManager>
{
    protected override bool dontDestroyOnLoad => true;

    /// <summary>
    /// Nothing chosen yet counts as a new game.
    /// </summary>
    public bool isNewGame { get; private set; } = true;

    /// <summary>
    /// プレイ中のセーブスロット（1〜3）
    /// </summary>
    public int saveDataId { get; private set; }

    public void SetIsNewGame(bool value)
    {
        isNewGame = value;
    }

    public void SetSaveDataId(int value)
    {
        saveDataId = value;
    }

    /// <summary>
    /// プレイ中スロットのセーブデータ。呼ぶたびにファイルから読み直す。
    /// </summary>
    public SaveData GetCurrentSaveData()
    {
        return PlayingSaveUtils.GetSaveData(saveDataId);
    }

    /// <summary>
    /// プレイ中スロットの探索途中のダンジョン。新しいゲームや探索していないときは null。
    /// </summary>
    public Dungeons.SaveData GetCurrentDungeonSaveData()
    {
        if (isNewGame)
        {
            return null;
        }

        return PlayingSaveUtils.GetDungeonSaveData(saveDataId);
    }
}
