using System;
using System.IO;
using System.Linq;
using Constants;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// What a player does to get somewhere, for the start and the tests: a fresh engine, the Title scene,
/// a new game with the intro read and the help closed.
/// </summary>
public static class Play
{
    /// <summary>A fresh engine with an empty save folder, the scenes installed and Random seeded.</summary>
    public static void Fresh(int seed = 0)
    {
        Host.Reset();
        Host.Seed(seed);
        Host.SetPersistentDataPath(Path.Combine(Path.GetTempPath(), "item-shop", Guid.NewGuid().ToString("N")));
        Scenes.Install();
    }

    /// <summary>Loads the Title scene, as the game starts.</summary>
    public static TitleScene Title()
    {
        SceneManager.LoadScene(nameof(CScene.Title));
        Host.RunFrames(5);
        return Scenes.Title;
    }

    /// <summary>Clicks New Game on the title and waits for the Game scene.</summary>
    public static GameScene NewGame()
    {
        Title().NewGameButton.onClick.Invoke();
        return WaitForGame();
    }

    /// <summary>Waits for the Game scene to load and wake.</summary>
    public static GameScene WaitForGame()
    {
        Host.RunUntil(() => SceneManager.GetActiveScene().name == nameof(CScene.Game));
        Host.RunFrames(2);
        return Scenes.Current;
    }

    /// <summary>Presses space through the intro; the help opens after it.</summary>
    public static void ReadIntro(GameScene game, Action<string> onLine = null)
    {
        while (game.GameManager.RPCGameStates.Contains(CGameState.Introducing))
        {
            Host.RunSeconds(1f);
            onLine?.Invoke($"{game.SpeakerLabel.text}: {game.ContentLabel.text}");
            Host.PressKey(KeyCode.Space);
            Host.RunFrames(2);
        }
        Host.RunSeconds(1f);
    }

    /// <summary>A new game with the intro read and the help closed: the clock runs.</summary>
    public static GameScene Shop()
    {
        var game = NewGame();
        ReadIntro(game);
        game.HelpCloseButton.onClick.Invoke();
        Host.RunSeconds(1f);
        return game;
    }
}
