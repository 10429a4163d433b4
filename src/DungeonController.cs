/*
 * Drives the dungeon run through its states, sets up a new or resumed run, and tears it down at
 * the end. The state handler plays the intro and then Walk, and the walk animation and then
 * Battle, which BattleController takes over. It ends the run on Suspension or Clear. Each
 * automatic step waits for CanBattle and a frame, then applies only if the state has not moved.
 * Start restores saved progress and resumes an unfinished dungeon straight into the Dungeon game
 * state.
 */
using UnityEngine;
using Cysharp.Threading.Tasks;
using UniRx;
using System;

public class DungeonController : MonoBehaviour
{
    [SerializeField] GameManager gameManager;
    [SerializeField] DungeonManager dungeonManager;
    [SerializeField] BattleManager battleManager;
    [SerializeField] StartDungeonUIController startDungeonUIController;
    [SerializeField] WalkDungeonUIController walkDungeonUIController;
    [SerializeField] EndDungeonUIController endDungeonUIController;
    System.Collections.Generic.List<Dungeon> dungeonList;
    void Start()
    {
        dungeonList = LoadCSVUtils.LoadDungeonList();
        //DungeonStateが変更されたら実行
        dungeonManager.RPDungeonState.ObserveEveryValueChanged(a => a.Value).Subscribe(async value =>
        {
            switch (value)
            {
                case CDungeonState.Start:
                    var id = dungeonManager.RPDungeon.Value.Id;
                    await startDungeonUIController.StartDungeon(id);
                    await UniTask.WaitUntil(() => this.dungeonManager.CanBattle);
                    await UniTask.DelayFrame(1);
                    // The state may have changed during the intro, so the move to Walk happens
                    // only if it is still Start.
                    if (this.dungeonManager.RPDungeonState.Value == CDungeonState.Start)
                    {
                        dungeonManager.SetDungeonState(CDungeonState.Walk);
                    }
                    break;
                case CDungeonState.Walk:
                    var round = dungeonManager.RPRound.Value;
                    await walkDungeonUIController.WalkDungeon(round);
                    await UniTask.WaitUntil(() => this.dungeonManager.CanBattle);
                    await UniTask.DelayFrame(1);
                    if (this.dungeonManager.RPDungeonState.Value == CDungeonState.Walk)
                    {
                        // Battle is the state that BattleController's subscription turns into a
                        // battle start.
                        dungeonManager.SetDungeonState(CDungeonState.Battle);
                    }
                    break;
                case CDungeonState.Suspension:
                    // Suspension comes from a loss; ending waits for animations, while Clear ends
                    // at once.
                    await UniTask.WaitUntil(() => !this.dungeonManager.IsAnimation);
                    EndDungeonExploration();
                    break;
                case CDungeonState.Clear:
                    EndDungeonExploration();
                    break;
            }
        }).AddTo(gameObject);

        if (!SingletonMonoBehaviour<SaveDataLoadingManager>.Instance.isNewGame)
        {
            var currentSaveData = SingletonMonoBehaviour<SaveDataLoadingManager>.Instance.GetCurrentSaveData();
            dungeonManager.SetReleasedDungeonIds(currentSaveData.ReleasedDungeonIds);
            dungeonManager.SetClearedDungeonIds(currentSaveData.ClearedDungeonIds);

            var currentDungeonSaveData = SingletonMonoBehaviour<SaveDataLoadingManager>.Instance.GetCurrentDungeonSaveData();
            // A saved dungeon run means the player quit mid-dungeon; it resumes without going
            // through dungeon selection.
            if (currentDungeonSaveData != null)
            {
                GameStatesSetToDungeon();
                StartDungeonExploration(currentDungeonSaveData.DungeonId, currentDungeonSaveData);
            }
        }
    }
    public void StartDungeonExploration(int dungeonId, Dungeons.SaveData saveData = null)
    {
        // List.Find returns null when no dungeon has this id.
        dungeonManager.SetDungeon(dungeonList.Find(i => i.Id == dungeonId));
        if (saveData != null)
        {
            LoadSaveData(saveData);
        }
        else
        {
            // Round 1 and an empty haul begin a fresh run. The round change is what makes the
            // encounter controller roll the first enemy.
            dungeonManager.SetRound(1);
            dungeonManager.ResetObtainedItems();
        }
        dungeonManager.SetDungeonState(CDungeonState.Start);
    }

    public async void EndDungeonExploration()
    {
        gameManager.AddGameStates(Constants.CGameState.GoingHome);
        battleManager.SetBattleState(CBattleState.None);
        // Waits until the battle state has settled at None before the end UI plays.
        await UniTask.WaitUntil(() => this.battleManager.RPBattleState.Value == CBattleState.None);
        await endDungeonUIController.EndDungeon();
        dungeonManager.SetDungeonAppearance(null);
        dungeonManager.SetDungeonState(CDungeonState.None);
        gameManager.RemoveGameStates(Constants.CGameState.Dungeon);
        // Rounds 1 to RoundCount are normal; the boss appears on RoundCount + 1, and a boss win
        // does not raise the round. With RoundCount 5, a clear ends at round 6 and plays this
        // track, while a withdrawal earlier does not.
        if (this.dungeonManager.RPRound.Value == this.dungeonManager.RPDungeon.Value.RoundCount + 1)
        {
            BGMController.PlayBgm01();
        }
        // Round 0 is ignored by the encounter controller, so resetting it rolls no enemy.
        this.dungeonManager.SetRound(0);
    }

    private void GameStatesSetToDungeon()
    {
        gameManager.RemoveGameStates(Constants.CGameState.SelectingDungeon);
        gameManager.AddGameStates(Constants.CGameState.Dungeon);
    }

    private void LoadSaveData(Dungeons.SaveData saveData)
    {
        dungeonManager.SetRound(saveData.Round);
        // The saved appearance, monster and HP are set right after the round. The encounter
        // controller only rolls when no appearance is set, so the saved enemy stays in place.
        dungeonManager.SetDungeonAppearance(saveData.DungeonAppearance);
        dungeonManager.SetMonster(saveData.Monster);
        dungeonManager.SetMonsterHp(saveData.MonsterHp);

        dungeonManager.ResetObtainedItems();
        saveData.ObtainedItems.ForEach(a =>
                {
                    dungeonManager.AddObtainedItem(a);
                }
            );
        // Restoring the battle state re-enters BattleController's handler for that state, with the
        // saved turn.
        battleManager.SetBattleState(saveData.BattleState);
        battleManager.SetTurn(saveData.Turn);
    }
}
