using System;
using TMPro;
using UnityEngine;

/// <summary>
/// The start: loads the Title scene as the game does, starts a new game, reads the intro, closes
/// the help and lets one in-game day pass, printing what the player sees.
/// </summary>
public static partial class Program
{
    public static void Main()
    {
        Play.Fresh();
        var title = Play.Title();
        Console.WriteLine($"[Title] {title.TitleLabel.text}  {title.VersionLabel.text}");
        Console.WriteLine($"[Title] music {Scenes.Bgm.CurrentPath} at volume {Scenes.Bgm.BaseVolume}, sound effects at {Scenes.Se.BaseVolume}");
        Console.WriteLine($"[Title] window {Screen.width}x{Screen.height} {(Screen.fullScreen ? "full screen" : "windowed")}, continue enabled: {title.ContinueButton.interactable}");

        Console.WriteLine($"[Title] click \"{title.NewGameButton.GetComponentInChildren<TextMeshProUGUI>().text}\"");
        title.NewGameButton.onClick.Invoke();
        var game = Play.WaitForGame();
        Play.ReadIntro(game, line => Console.WriteLine("[Intro] " + line));
        Console.WriteLine($"[Help] open (alpha {game.HelpPanel.GetComponent<CanvasGroup>().alpha}), clock stopped at {game.DateLabel.text}");
        game.HelpCloseButton.onClick.Invoke();
        Host.RunSeconds(1f);

        // One in-game day: 96 ticks of 15 minutes, 0.625 s each; printed every 3 hours.
        Console.WriteLine($"[Day] {game.DateLabel.text}  capital {game.CapitalLabel.text}  {game.RentLabel.text}");
        string capital = game.CapitalLabel.text;
        for (int i = 0; i < 8; i++)
        {
            Host.RunSeconds(7.5f);
            string change = capital != game.CapitalLabel.text ? $"  (was {capital})" : "";
            capital = game.CapitalLabel.text;
            Console.WriteLine($"[Day] {game.DateLabel.text}  capital {capital}{change}  {game.RentLabel.text}");
        }

        PlayShop(game);
        PlayItems(game);
        PlayDungeons(game);
        PlaySave(game);
        PlayGameOver(Scenes.Current);
    }
}
