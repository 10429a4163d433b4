using System;
using System.Linq;
using Constants;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Program
{
    /// <summary>
    /// Jobs 24 and 4: saves the game to slot 1, goes back to the title, continues slot 1 and shows
    /// what came back. Afterwards the continued game is Scenes.Current (the given one is gone).
    /// </summary>
    public static void PlaySave(GameScene game)
    {
        game.SaveButton.onClick.Invoke();
        Host.RunSeconds(0.5f);
        Console.WriteLine($"[Save] slots: {string.Join(" | ", game.Save.SlotLabels.Select(a => a.text))}");
        game.Save.SlotButtons[0].onClick.Invoke();
        Host.RunSeconds(0.5f);
        Console.WriteLine($"[Save] {game.Save.ConfirmLabel.text} -> yes");
        game.Save.YesButton.onClick.Invoke();
        Console.WriteLine($"[Save] {game.Save.CompletedLabel.text} (sound {Scenes.Se.Played.Last()}); slot 1: {game.Save.SlotLabels[0].text}");
        string saved = $"{game.DateLabel.text}, capital {game.CapitalLabel.text}, sale list {game.ItemManager.RPSellItemList.Count}";

        SceneManager.LoadScene(nameof(CScene.Title));
        Host.RunFrames(5);
        var title = Scenes.Title;
        Console.WriteLine($"[Title] continue enabled: {title.ContinueButton.interactable}");
        title.ContinueButton.onClick.Invoke();
        Host.RunSeconds(0.5f);
        Console.WriteLine($"[Continue] slots: {string.Join(" | ", title.Save.SlotLabels.Select(a => a.text))}");
        title.Save.SlotButtons[0].onClick.Invoke();
        Host.RunSeconds(0.5f);
        Console.WriteLine($"[Continue] {title.Save.ConfirmLabel.text} -> yes");
        title.Save.YesButton.onClick.Invoke();
        Host.RunUntil(() => SceneManager.GetActiveScene().name == nameof(CScene.Game));
        Host.RunFrames(2);

        game = Scenes.Current;
        Console.WriteLine($"[Continue] saved:  {saved}");
        Console.WriteLine($"[Continue] loaded: {game.DateLabel.text}, capital {game.CapitalLabel.text}, sale list {game.ItemManager.RPSellItemList.Count}");
        Console.WriteLine($"[Continue] intro skipped: {!game.GameManager.RPCGameStates.Contains(CGameState.Introducing)}, clock running: {game.GameManager.RPCanStartTime.Value}");
    }
}
