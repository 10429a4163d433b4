using System;
using Constants;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: loads the Title scene as the game does and plays as a player: a new game, the intro
/// and the help, the shop closed while a dungeon run and the map's item balloons bring the first
/// items and they are refined, worn and stored, the shop open to customers and map events, a save
/// continued from the title, the days pass until the rent takes the last of the money, then back
/// to the title and quit. It prints what the player sees.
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

        // Three in-game hours: 12 ticks of 15 minutes, 0.625 s each.
        Host.RunSeconds(7.5f);
        Console.WriteLine($"[Day] {game.DateLabel.text}  capital {game.CapitalLabel.text}  {game.RentLabel.text}");

        // The shop stays closed while the hero brings the first items home and they are sorted.
        Console.WriteLine("[Shop] press D");
        Host.PressKey(KeyCode.D);
        Host.RunFrames(2);
        PrintShopSign(game);
        PlayDungeons(game);
        PlayItems(game);
        Console.WriteLine($"[Shop] click \"{game.ShopLabel.text}\"");
        game.ShopButton.GetComponent<Button>().onClick.Invoke();
        Host.RunFrames(2);
        PrintShopSign(game);

        PlayShop(game);
        PlaySave(game);
        game = Scenes.Current;
        PlayGameOver(game);

        // Back to the title, and quit from its prompt: the host ends its run when the game asks to quit.
        Console.WriteLine($"[Result] click \"{game.BackToTitleButton.GetComponentInChildren<TextMeshProUGUI>().text}\"");
        game.BackToTitleButton.onClick.Invoke();
        Host.RunUntil(() => SceneManager.GetActiveScene().name == nameof(CScene.Title));
        Host.RunFrames(5);
        title = Scenes.Title;
        title.QuitButton.onClick.Invoke();
        Host.RunSeconds(0.5f);
        Console.WriteLine($"[Title] continue enabled: {title.ContinueButton.interactable}; click \"{title.QuitButton.GetComponentInChildren<TextMeshProUGUI>().text}\": \"{title.QuitDescription.text}\"");
        title.QuitConfirmButton.onClick.Invoke();
        Console.WriteLine($"[Title] click \"{title.QuitConfirmButton.GetComponentInChildren<TextMeshProUGUI>().text}\": quit asked {Host.QuitAsked}, the run ends");
    }
}
