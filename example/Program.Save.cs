using System;
using System.Linq;
using Constants;
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
    /// <summary>
    /// Saves the game to slot 1, goes back to the title, continues slot 1 and shows
    /// what came back. Afterwards the continued game is Scenes.Current (the given one is gone).
    /// </summary>
    public static void PlaySave(GameScene game)
    {
        ChooseSlot1("Save", game.SaveButton, game.Save);
        Console.WriteLine($"[Save] {game.Save.CompletedLabel.text} (sound {Scenes.Se.Played.Last()}); slot 1: {game.Save.SlotLabels[0].text}");
        string State(GameScene g) => $"{g.DateLabel.text}, capital {g.CapitalLabel.text}, worn {Name(g.EquipmentSlots[1])}, stored {Name(g.PendingSlots[0])}";
        string saved = State(game);

        var title = Play.Title();
        Console.WriteLine($"[Title] continue enabled: {title.ContinueButton.interactable}");
        ChooseSlot1("Continue", title.ContinueButton, title.Save);

        game = Play.WaitForGame();
        Console.WriteLine($"[Continue] saved:  {saved}");
        Console.WriteLine($"[Continue] loaded: {State(game)}");
        Console.WriteLine($"[Continue] intro skipped: {!game.GameManager.RPCGameStates.Contains(CGameState.Introducing)}, clock running: {game.GameManager.RPCanStartTime.Value}");
    }

    /// <summary>
    /// Opens the save list with the given button, shows the slots, picks slot 1 and confirms.
    /// </summary>
    private static void ChooseSlot1(string step, Button open, SavePanel save)
    {
        open.onClick.Invoke();
        Host.RunSeconds(0.5f);
        Console.WriteLine($"[{step}] slots: {string.Join(" | ", save.SlotLabels.Select(a => a.text))}");
        save.SlotButtons[0].onClick.Invoke();
        Host.RunSeconds(0.5f);
        Console.WriteLine($"[{step}] {save.ConfirmLabel.text} -> yes");
        save.YesButton.onClick.Invoke();
    }
}
