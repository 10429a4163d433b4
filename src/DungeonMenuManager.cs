/*
 * Tracks the dungeon menu: the selected button number and the page, both observable, plus
 * DungeonMenuLine. GameStatesSetToDungeon swaps the SelectingDungeon game state for Dungeon.
 */
using UnityEngine;
using UniRx;

public class DungeonMenuManager : MonoBehaviour
{
    [SerializeField] private GameManager gameManager;
    private ReactiveProperty<int> rpDungeonMenuButtonNum = new ReactiveProperty<int>(0); 
    private ReactiveProperty<int> rpDungeonMenuPage = new ReactiveProperty<int>(0); 
    public IReadOnlyReactiveProperty<int> RPDungeonMenuButtonNum { get { return rpDungeonMenuButtonNum; } }
    public IReadOnlyReactiveProperty<int> RPDungeonMenuPage { get { return rpDungeonMenuPage; } }
    /// <summary>
    /// This is the number of name buttons per page. It stays 0 until
    /// DungeonNameListController.Start sets it.
    /// </summary>
    public int DungeonMenuLine { get; private set; }

    public void GameStatesSetToDungeon()
    {
        gameManager.RemoveGameStates(Constants.CGameState.SelectingDungeon);
        gameManager.AddGameStates(Constants.CGameState.Dungeon);
    }

    public void SetDungeonMenuButtonNum(int dungeonMenuButtonNum)
    {
        rpDungeonMenuButtonNum.Value = dungeonMenuButtonNum;
    }

    public void SetDungeonMenuPage(int dungeonMenuPage)
    {
        rpDungeonMenuPage.Value = dungeonMenuPage;
    }

    public void SetDungeonMenuLine(int line)
    {
        DungeonMenuLine = line;
    }
}
