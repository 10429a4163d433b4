using UnityEngine.UI;
using Key = Translation.UICommonWordsKey;

/// <summary>
/// The Game scene's save button and save slot list.
/// </summary>
public partial class GameScene
{
    public Button SaveButton;
    public SavePanel Save;
}

public static partial class Scenes
{
    /// <summary>
    /// The same slot list as the title's, here with the managers whose state it writes. The save
    /// button opens it as ContinueGameButton does: panel, message cleared, slots listed.
    /// </summary>
    static partial void BuildSave(GameScene s)
    {
        s.Save = NewSavePanel(s.Canvas);
        var list = s.Save.List;
        Set(list, "gameManager", s.GameManager);
        Set(list, "gameResultManager", s.GameResultManager);
        Set(list, "capitalManager", s.CapitalManager);
        Set(list, "dateTimeManager", s.DateTimeManager);
        Set(list, "itemManager", s.ItemManager);
        Set(list, "mainCharaStatusManager", s.MainCharaStatusManager);
        Set(list, "dungeonManager", s.DungeonManager);
        Set(list, "battleManager", s.BattleManager);
        Set(list, "refinedPatternsManager", s.RefinedPatternsManager);

        s.SaveButton = NewButton(s.Canvas, "Button_Save", Key.Save);
        s.SaveButton.onClick.AddListener(() => s.Save.Panel.OpenPanel(0.2f));
        s.SaveButton.onClick.AddListener(s.Save.Completed.Initialize);
        s.SaveButton.onClick.AddListener(list.LoadSaveDataList);
    }
}
