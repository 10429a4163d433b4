/*
 * Continue button that is enabled only when PlayingSaveUtils reports save data, and on click opens
 * the save-data panel, resets its message text and fills the save list.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// つづきからボタンの挙動
/// </summary>
public class ContinueGameButton : ButtonBase
{
    /// <summary>
    /// セーブデータ一覧を表示するパネル
    /// </summary>
    [SerializeField] private PanelController saveDataPanel;

    /// <summary>
    /// 中身が入ったメッセージ
    /// </summary>
    [SerializeField] private CompletedSaveText completedSaveText;

    /// <summary>
    /// セーブデータリスト
    /// </summary>
    [SerializeField] private SaveDataList saveDataList;

    private void Start()
    {
        // The check runs once in Start, so the button keeps this state until the scene reloads.
        GetComponent<Button>().interactable = PlayingSaveUtils.hasSaveDataList();
    }

    /// <summary>
    /// つづきからボタンを押した時に呼ばれる
    /// </summary>
    public override void OnClick()
    {
        // The panel is opened first, then its text is reset and the list is loaded into it.
        saveDataPanel.OpenPanel(0.2f);
        completedSaveText.Initialize();
        saveDataList.LoadSaveDataList();
    }
}
