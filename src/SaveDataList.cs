/*
 * Shows a summary for each of three save slots and routes a chosen slot through a confirm panel.
 * SelectSaveData stores the slot id on the confirm text and ConfirmSaveData reads it back, so they
 * must run in that order. On the title screen confirming loads: the slot goes to the persistent
 * loading manager and the game scene opens. In the game scene confirming saves: values are
 * gathered from the scene's managers, the main and dungeon data are written for the slot, and the
 * summaries refresh. The active scene's name decides which path runs.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// セーブデータ一覧（スロット1〜3）。タイトルでは選んだスロットをロードし、ゲーム中は選んだスロットに上書き保存する。
/// </summary>
public class SaveDataList : MonoBehaviour
{
    /// <summary>
    /// スロット1〜3の概要テキスト
    /// </summary>
    [SerializeField] private TextMeshProUGUI[] Text_SaveDatas = new TextMeshProUGUI[3];
    [SerializeField] private ConfirmDescriptionText confirmDescriptionText;
    [SerializeField] private PanelController confirmPanel;
    [SerializeField] private CompletedSaveText completedSaveText;

    // 以下はゲームシーンでのみ設定する（保存する値の持ち主）
    [SerializeField] private GameManager gameManager;
    [SerializeField] private GameResultManager gameResultManager;
    [SerializeField] private CapitalManager capitalManager;
    [SerializeField] private DateTimeManager dateTimeManager;
    [SerializeField] private ItemManager itemManager;
    [SerializeField] private MainCharaStatusManager mainCharaStatusManager;
    [SerializeField] private DungeonManager dungeonManager;
    [SerializeField] private BattleManager battleManager;
    [SerializeField] private RefinedPatternsManager refinedPatternsManager;

    /// <summary>
    /// 各スロットの概要を表示する
    /// </summary>
    public void LoadSaveDataList()
    {
        // Slots are numbered from 1, so text i shows slot i + 1; with three texts that is slots 1,
        // 2 and 3.
        for (int i = 0; i < Text_SaveDatas.Length; i++)
        {
            Text_SaveDatas[i].text = GetSummary(i + 1, PlayingSaveUtils.GetSaveData(i + 1));
        }
    }

    /// <summary>
    /// スロットのボタンから呼ぶ。確認文を出す。
    /// </summary>
    public void SelectSaveData(int saveDataId)
    {
        // An empty slot cannot be loaded; in the game scene it can be written.
        if (!IsGameScene() && PlayingSaveUtils.GetSaveData(saveDataId) == null)
        {
            // On the title screen an empty slot does nothing: no sound and no panel.
            return;
        }

        SEController.ClickApplyButton();
        // The id is kept on the confirm text so ConfirmSaveData can read it back after the player
        // answers.
        confirmDescriptionText.SetSaveDataId(saveDataId);
        confirmDescriptionText.SetDescription();
        confirmPanel.OpenPanel(0.2f);
    }

    /// <summary>
    /// 確認の「はい」ボタンから呼ぶ。タイトルではロード、ゲーム中はセーブする。
    /// </summary>
    public void ConfirmSaveData()
    {
        int saveDataId = confirmDescriptionText.saveDataId;
        confirmPanel.ClosePanel(0.2f);

        if (IsGameScene())
        {
            // Save plays its own save sound, so the apply click is played only on the load path.
            Save(saveDataId);
            return;
        }

        SEController.ClickApplyButton();
        // Both values go to the singleton that outlives the scene change, and are set before
        // loading so the game scene sees a continued game on this slot.
        SaveDataLoadingManager.Instance.SetIsNewGame(false);
        SaveDataLoadingManager.Instance.SetSaveDataId(saveDataId);
        LoadSceneUtils.NextScene(Constants.CScene.Game);
    }

    /// <summary>
    /// 確認の「いいえ」ボタンから呼ぶ
    /// </summary>
    public void CancelSaveData()
    {
        SEController.ClickCancelButton();
        confirmPanel.ClosePanel(0.2f);
    }

    /// <summary>
    /// Writes what each manager restores from in its "not a new game" branch, and the
    /// unfinished dungeon run, or none, which reads back as null. Empty item slots (null) are
    /// written by JsonUtility as items with id 0, which ItemManager skips when loading.
    /// </summary>
    private void Save(int saveDataId)
    {
        // The date is written in the "s" pattern (yyyy-MM-ddTHH:mm:ss), which GetSummary parses
        // back.
        SaveData saveData = new SaveData(
            saveDataId,
            itemManager.RPSellItemList.ToList(),
            itemManager.RPPendingItemList.ToList(),
            itemManager.RPEquipmentItemList.ToList(),
            capitalManager.RPCapital.Value,
            dateTimeManager.RPDateTime.Value.ToString("s"),
            mainCharaStatusManager.RPLevel.Value,
            mainCharaStatusManager.RPHp.Value,
            mainCharaStatusManager.RPExp.Value,
            dungeonManager.RPReleasedDungeonIds.ToList(),
            dungeonManager.RPClearedDungeonIds.ToList(),
            refinedPatternsManager.RPRefinedPatterns.ToList(),
            gameManager.RPIsOpeningShop.Value,
            gameResultManager.RPHasGameCleard.Value,
            gameManager.RPHasReadAddedFirstStory.Value);

        // Left null when the dungeon state is None, so a slot saved outside a dungeon has no run
        // to resume.
        Dungeons.SaveData dungeonSaveData = null;
        if (dungeonManager.RPDungeonState.Value != CDungeonState.None)
        {
            // Turn and battle state come from BattleManager, the rest from DungeonManager; reading
            // Id assumes RPDungeon holds a dungeon whenever the state is not None.
            dungeonSaveData = new Dungeons.SaveData
            {
                DungeonId = dungeonManager.RPDungeon.Value.Id,
                Round = dungeonManager.RPRound.Value,
                DungeonAppearance = dungeonManager.RPDungeonAppearance.Value,
                Monster = dungeonManager.RPMonster.Value,
                MonsterHp = dungeonManager.RPMonsterHp.Value,
                ObtainedItems = dungeonManager.RPObtainedItems.ToList(),
                BattleState = battleManager.RPBattleState.Value,
                Turn = battleManager.Turn,
            };
        }

        PlayingSaveUtils.SetSaveData(saveData, saveDataId);
        PlayingSaveUtils.SetDungeonSaveData(dungeonSaveData, saveDataId);

        SEController.SAVE();
        completedSaveText.SetText(saveDataId);
        // Refreshes all three summaries so the overwritten slot shows its new level, capital and
        // time at once.
        LoadSaveDataList();
    }

    /// <summary>
    /// 例: "1  Lv 3  Capital 1200  00/01/03 12:00"。空なら "1  No save data"。
    /// </summary>
    private string GetSummary(int saveDataId, SaveData saveData)
    {
        if (saveData == null)
        {
            return $"{saveDataId}  {GetWord(Translation.UICommonWordsKey.NonSaveData)}";
        }

        // Parses the "s" string written by Save and shortens it to two-digit year and minutes for
        // the list.
        string dateTime = DateTime.Parse(saveData.DateTime).ToString("yy/MM/dd HH:mm");
        return $"{saveDataId}  {GetWord(Translation.UICommonWordsKey.Level)} {saveData.Level}  {GetWord(Translation.UICommonWordsKey.Capital)} {saveData.Capital}  {dateTime}";
    }

    private string GetWord(Translation.UICommonWordsKey key)
    {
        // The word is looked up in the current language on each call, so summaries follow a
        // language change once LoadSaveDataList runs again.
        return SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, key);
    }

    private bool IsGameScene()
    {
        // Compares names, so the check holds only while the game scene is named exactly as the
        // CScene.Game member.
        return SceneManager.GetActiveScene().name == Constants.CScene.Game.ToString();
    }
}
