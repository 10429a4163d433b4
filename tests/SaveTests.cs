/*
 * Drives saving and continuing entirely through button clicks. SaveTo and Continue press the save
 * or continue button, then a slot button, then the Yes button, with half a second of play between
 * clicks so each panel has appeared before it is used. The tests check slot labels, confirm
 * prompts and what PlayingSaveUtils holds per slot. They also check that a continued game brings
 * back every manager's values and an unfinished dungeon run as they were when saved.
 */
using System.Linq;
using Constants;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Saving from the game and continuing from the title.</summary>
public class SaveTests
{
    /// <summary>Opens the game's save list, picks the slot and confirms the overwrite.</summary>
    internal static void SaveTo(GameScene game, int slot)
    {
        game.SaveButton.onClick.Invoke();
        Host.RunSeconds(0.5f);
        // Slots are numbered from 1, while SlotButtons is indexed from 0.
        game.Save.SlotButtons[slot - 1].onClick.Invoke();
        Host.RunSeconds(0.5f);
        game.Save.YesButton.onClick.Invoke();
    }

    /// <summary>Loads the title again, continues the slot and waits for the Game scene.</summary>
    internal static GameScene Continue(int slot)
    {
        var title = Play.Title();
        title.ContinueButton.onClick.Invoke();
        Host.RunSeconds(0.5f);
        title.Save.SlotButtons[slot - 1].onClick.Invoke();
        Host.RunSeconds(0.5f);
        title.Save.YesButton.onClick.Invoke();
        // Continue returns only once the Game scene is up, so callers can inspect its managers
        // straight away.
        return Play.WaitForGame();
    }

    [Fact]
    public void SavingAsksToOverwriteThenWritesTheSlotAndSaysSo()
    {
        Play.Fresh();
        var game = Play.Shop();
        // Slot 2 held a game saved in a dungeon: the overwrite must drop that run.
        PlayingSaveUtils.SetDungeonSaveData(new Dungeons.SaveData { DungeonId = 2 }, 2);
        game.SaveButton.onClick.Invoke();
        Host.RunSeconds(0.5f);
        Assert.Equal(1f, game.Save.Panel.GetComponent<CanvasGroup>().alpha);
        // A slot holding only dungeon data still lists as empty.
        Assert.Equal("2  No Data", game.Save.SlotLabels[1].text);

        game.Save.SlotButtons[1].onClick.Invoke();
        Host.RunSeconds(0.5f);
        Assert.Equal("Overwrite save data 2?", game.Save.ConfirmLabel.text);
        game.Save.YesButton.onClick.Invoke();
        Host.RunSeconds(0.5f);

        Assert.Equal("Saved to slot 2.", game.Save.CompletedLabel.text);
        Assert.Equal("SE/save", Scenes.Se.Played.Last());
        // The label shows the slot number, level, money and the in-game date, in that order.
        Assert.StartsWith("2  Level 1  Money 1000  00/01/01", game.Save.SlotLabels[1].text);
        Assert.Equal(1000, PlayingSaveUtils.GetSaveData(2).Capital);
        // Overwriting the slot removes the dungeon run stored there before.
        Assert.Null(PlayingSaveUtils.GetDungeonSaveData(2));
        // Slot 1 was never chosen and stays without data.
        Assert.Null(PlayingSaveUtils.GetSaveData(1));
    }

    [Fact]
    public void ContinueIsOfferedOnlyWithASaveAndLoadsThePickedSlot()
    {
        Play.Fresh();
        // With no save at all, Continue cannot be pressed.
        Assert.False(Play.Title().ContinueButton.interactable);
        var game = Play.Shop();
        // 1000 starting money plus 234 gives the 1234 shown in the slot label and restored after
        // loading.
        game.CapitalManager.IncreaseCapital(234);
        SaveTo(game, 2);

        var title = Play.Title();
        Assert.True(title.ContinueButton.interactable);
        title.ContinueButton.onClick.Invoke();
        Host.RunSeconds(0.5f);
        Assert.Equal("1  No Data", title.Save.SlotLabels[0].text);
        Assert.StartsWith("2  Level 1  Money 1234  00/01/01", title.Save.SlotLabels[1].text);

        // An empty slot cannot be loaded: no prompt.
        title.Save.SlotButtons[0].onClick.Invoke();
        Host.RunSeconds(0.5f);
        // Clicking an empty slot leaves the confirm panel hidden.
        Assert.Equal(0f, title.Save.ConfirmPanel.GetComponent<CanvasGroup>().alpha);

        title.Save.SlotButtons[1].onClick.Invoke();
        Host.RunSeconds(0.5f);
        Assert.Equal("Load save data 2?", title.Save.ConfirmLabel.text);
        title.Save.YesButton.onClick.Invoke();
        // RunUntil reports whether the condition came true, so a load that never reaches the Game
        // scene fails here.
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == nameof(CScene.Game)));
        Host.RunSeconds(1f);

        game = Scenes.Current;
        // A loaded game skips the introduction and lets the clock start at once.
        Assert.DoesNotContain(CGameState.Introducing, game.GameManager.RPCGameStates);
        Assert.True(game.GameManager.RPCanStartTime.Value);
        Assert.Equal(1234, game.CapitalManager.RPCapital.Value);
    }

    [Fact]
    public void EveryManagerComesBackAsSavedAndAnUnfinishedRunResumes()
    {
        Play.Fresh(1);
        var game = Play.Shop();
        game.GameManager.SetGameSpeedValue(CGameSpeed.HIGH);
        Host.RunSeconds(31f);
        var items = LoadCSVUtils.LoadItemList();
        game.CapitalManager.IncreaseCapital(2000);
        // Each item goes to a different slot list and index, and each one is checked at that same
        // place after loading.
        game.ItemManager.AddItem(CItemSlot.SELL, items.Find(a => a.id == 7));
        game.ItemManager.ChangeItem(CItemSlot.PENDING, items.Find(a => a.id == 9), 2);
        game.ItemManager.ChangeItem(CItemSlot.EQUIPMENT, items.Find(a => a.id == 10), 1);
        // The refined pattern at list index 1 is the one with id 2 checked after loading.
        game.RefinedPatternsManager.HandleSetRPRefinedPatterns(LoadCSVUtils.LoadAlchemyList()[1]);
        game.DungeonManager.AddReleasedDungeonId(3);
        game.DungeonManager.AddCleardDungeonId(1);
        // Marking a dungeon cleared can bring up the clear dialogue. Space is pressed at each step
        // until that state is gone, so the save is taken without it.
        Host.RunUntil(() =>
        {
            Host.PressKey(KeyCode.Space);
            return !game.GameManager.RPCGameStates.Contains(CGameState.DungeonClearSerif);
        });
        game.MainCharaStatusManager.SetExp(40);
        game.GameResultManager.SetHasGameCleard(true);
        game.GameManager.SetHasReadAddedFirstStory(true);
        // D closes the shop, which is why the loaded game reports it closed.
        Host.PressKey(KeyCode.D);
        Host.RunSeconds(1f);

        // Into the forest until a monster has been hit after some items dropped, halfway through a cycle of turns.
        game.DungeonButtonClick.onClick.Invoke();
        Host.RunSeconds(0.5f);
        game.DungeonNameButtons[1].GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        var dungeon = game.DungeonManager;
        // Waits up to 120 for a battle on turn 1 against a monster that is damaged but alive, with
        // some items already obtained. Restoring the run can then be checked mid-fight.
        Assert.True(Host.RunUntil(() => dungeon.RPObtainedItems.Count > 0 && dungeon.RPDungeonState.Value == CDungeonState.Battle
            && dungeon.RPMonsterHp.Value < dungeon.RPMonster.Value.hp && dungeon.RPMonsterHp.Value > 0 && game.BattleManager.Turn == 1, 120));

        SaveTo(game, 2);
        // The values are read after saving, so they are exactly what the slot holds.
        var sell = game.ItemManager.RPSellItemList.Select(a => a.id).ToList();
        var capital = game.CapitalManager.RPCapital.Value;
        var date = game.DateTimeManager.RPDateTime.Value;
        var hp = game.MainCharaStatusManager.RPHp.Value;
        var exp = game.MainCharaStatusManager.RPExp.Value;
        var level = game.MainCharaStatusManager.RPLevel.Value;
        var released = dungeon.RPReleasedDungeonIds.ToList();
        var monster = dungeon.RPMonster.Value.monsterName;
        var monsterHp = dungeon.RPMonsterHp.Value;
        var round = dungeon.RPRound.Value;
        var obtained = dungeon.RPObtainedItems.Select(a => a.id).ToList();

        // Clearing the sound log leaves only the sounds of the load, so the level-up check below
        // tests the restore alone.
        Scenes.Se.Played.Clear();
        game = Continue(2);
        Assert.Equal(1, game.BattleManager.Turn);
        // Restoring plays no level-up and no clear dialogue, and charges no rent.
        Assert.DoesNotContain("SE/level_up", Scenes.Se.Played);
        Assert.DoesNotContain(CGameState.DungeonClearSerif, game.GameManager.RPCGameStates);
        Assert.Equal(capital, game.CapitalManager.RPCapital.Value);
        Assert.Equal(date, game.DateTimeManager.RPDateTime.Value);
        // The day count saved after the first midnight comes back as 1.
        Assert.Equal(1, game.DateTimeManager.RPDateCountFromNewGame.Value);
        Assert.Equal(sell, game.ItemManager.RPSellItemList.Select(a => a.id));
        Assert.Equal(9, game.ItemManager.RPPendingItemList[2].id);
        Assert.Equal(10, game.ItemManager.RPEquipmentItemList[1].id);
        Assert.Equal(level, game.MainCharaStatusManager.RPLevel.Value);
        Assert.Equal(exp, game.MainCharaStatusManager.RPExp.Value);
        Assert.Equal(hp, game.MainCharaStatusManager.RPHp.Value);
        Assert.Equal(new[] { 2 }, game.RefinedPatternsManager.RPRefinedPatterns.Select(a => a.id));
        Assert.Equal(released, game.DungeonManager.RPReleasedDungeonIds);
        Assert.Equal(new[] { 1 }, game.DungeonManager.RPClearedDungeonIds);
        Assert.False(game.GameManager.RPIsOpeningShop.Value);
        Assert.True(game.GameResultManager.RPHasGameCleard.Value);
        Assert.True(game.GameManager.RPHasReadAddedFirstStory.Value);

        dungeon = game.DungeonManager;
        // The loaded run is still in the dungeon, so the dungeon button offers the way home.
        Assert.Equal("Return Home", game.DungeonButtonLabel.text);
        Assert.Same(game.GoHomeSprite, game.DungeonButtonImage.sprite);
        Assert.Equal(2, dungeon.RPDungeon.Value.Id);
        Assert.Equal(round, dungeon.RPRound.Value);
        Assert.Equal(obtained, dungeon.RPObtainedItems.Select(a => a.id));
        // The battle may need a moment to resume, so this waits up to 30 for it. The same monster
        // must then be back with the same hp.
        Assert.True(Host.RunUntil(() => dungeon.RPDungeonState.Value == CDungeonState.Battle, 30));
        Assert.Equal(monster, dungeon.RPMonster.Value.monsterName);
        Assert.Equal(monsterHp, dungeon.RPMonsterHp.Value);
    }
}
