/*
 * Plays the dungeon part of the run by calling the Game scene's buttons and pointer handlers
 * directly and advancing the host's simulated time between steps, so the game's own scripts react
 * as they would to a player. It opens the menu, hovers over a name and pages through it, releases
 * a dungeon, goes back to page 1 and enters the first dungeon. It then polls every frame inside
 * Host.RunUntil and prints a tagged line only when something the player sees changes. The last two
 * lines print the hero's level and HP and the menu's clear marks once he is home.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Constants;
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
    /// <summary>
    /// The player opens the dungeon menu, hovers and pages through it, releases the
    /// cave, then sends the hero into the meadow and watches the rounds, the battles and the boss
    /// until he is home again with the drops.
    /// </summary>
    public static void PlayDungeons(GameScene game)
    {
        // Invokes the Button on the component's object, then gives the game half a second of
        // simulated time before anything is read.
        void Click(Component component)
        {
            component.GetComponent<Button>().onClick.Invoke();
            Host.RunSeconds(0.5f);
        }

        Console.WriteLine($"[Dungeon] click \"{game.DungeonButtonLabel.text}\"");
        game.DungeonButtonClick.onClick.Invoke();
        Host.RunSeconds(0.5f);
        Console.WriteLine($"[Menu] {string.Join(" | ", game.DungeonNameLabels.Select(l => l.text))}");
        // The hover is simulated by calling the pointer-enter handler with no event data, and two
        // frames pass so the info labels and image show the hovered dungeon.
        game.DungeonNameButtons[1].OnPointerEnter(null);
        Host.RunFrames(2);
        Console.WriteLine($"[Menu] hover: {game.DungeonInfoLabel.text} Drops: {game.DungeonItemsLabel.text} ({game.DungeonImage.sprite.name})");

        // Page buttons are zero-based, so index 1 is page 2, and the same two name labels then
        // show that page's dungeons.
        Click(game.DungeonPageButtons[1]);
        Console.WriteLine($"[Menu] page 2: {string.Join(" | ", game.DungeonNameLabels.Select(l => l.text))}");
        // On page 2 this click opens the release dialogue, whose talker, content and the capital
        // are printed next.
        Click(game.DungeonNameButtons[0]);
        Console.WriteLine($"[Release] {game.ReleaseTalker.text}: {game.ReleaseContent.text}  (capital {game.CapitalLabel.text})");
        // The dialogue and capital are printed again after Release so the two lines can be
        // compared.
        Click(game.ReleaseActionButton);
        Console.WriteLine($"[Release] {game.ReleaseTalker.text}: {game.ReleaseContent.text}  (capital {game.CapitalLabel.text})");
        // Space moves past the dialogue's reply before page 2 is printed again.
        Host.PressKey(KeyCode.Space);
        Host.RunSeconds(0.5f);
        Console.WriteLine($"[Menu] page 2: {string.Join(" | ", game.DungeonNameLabels.Select(l => l.text))}");

        // Back on page 1, clicking the first name enters that dungeon.
        Click(game.DungeonPageButtons[0]);
        Console.WriteLine($"[Menu] enter {game.DungeonNameLabels[0].text}");
        Click(game.DungeonNameButtons[0]);

        // Print each thing the player sees as it changes, until the hero is home again.
        var seen = new Dictionary<string, string>();
        // Prints only when the value differs from the last one stored under that key, and null
        // values are stored but never printed. For example, Round "1" prints, is hidden (null),
        // and when "1" shows again it prints a second time because the stored value is null.
        void Show(string what, string value)
        {
            if (value != null && (!seen.TryGetValue(what, out var last) || last != value))
            {
                Console.WriteLine($"[{what}] {value}");
            }
            seen[what] = value;
        }
        var dungeon = game.DungeonManager;
        var hero = game.MainCharaStatusManager;
        Host.RunUntil(() =>
        {
            Show("Button", game.DungeonButtonLabel.text);
            // The walker is read from a private field of the movement manager each frame, and its
            // object being inactive counts as the hero being in the dungeon.
            var walker = Scenes.Get<MainCharaMovement>(game.MainCharaMovementManager, "mainCharaMovement");
            Show("Map", !walker.gameObject.activeSelf ? "the hero is in the dungeon"
                : walker.transform.position == game.HeroRoute[0].transform.position ? "the hero is on his bed" : "the hero walks the road");
            Show("Run", $"{dungeon.RPDungeonState.Value}, round {dungeon.RPRound.Value}");
            Show("Round", game.RoundLabel.enabled ? game.RoundLabel.text : null);
            Show("Alert", game.BossAlertRenderer.enabled ? "boss alert!" : null);
            Show("Music", Scenes.Bgm.CurrentPath);
            Show("Enemy", game.EnemyRenderer.enabled ? $"{dungeon.RPMonster.Value.monsterName} ({game.EnemyAttackLabel.text})" : null);
            Show("Damage", game.DamageLabel.enabled ? $"{game.DamageLabel.text} ({game.BattleManager.RPBattleState.Value}): hero {game.AllyHpLabel.text}, enemy {game.EnemyHpLabel.text}" : null);
            Show("Exp", game.ExpLabel.enabled ? game.ExpLabel.text : null);
            Show("LevelUp", game.LevelUpLabel.enabled ? $"{game.LevelUpLabel.text} level {hero.RPLevel.Value}" : null);
            Show("Drops", dungeon.RPObtainedItems.Count > 0 ? string.Join(", ", dungeon.RPObtainedItems.Select(i => i.ItemName)) : null);
            // During the clear speech, Space is pressed only on frames whose count is a multiple
            // of 60, so each line stays up for about 60 frames.
            if (game.GameManager.RPCGameStates.Contains(CGameState.DungeonClearSerif))
            {
                Show("Serif", $"{game.SpeakerLabel.text}: {game.ContentLabel.text}");
                if (Time.frameCount % 60 == 0)
                {
                    Host.PressKey(KeyCode.Space);
                }
            }
            // The loop ends only when both hold: the run state is back at None and GoingHome is
            // gone, so the walk home is still watched after the run ends.
            return dungeon.RPDungeonState.Value == CDungeonState.None && !game.GameManager.RPCGameStates.Contains(CGameState.GoingHome);
        }, 120);
        Console.WriteLine($"[Home] hero level {hero.RPLevel.Value}, HP {hero.RPHp.Value}/{hero.RPMaxHp.Value}");
        // A hidden clear label prints as "-".
        Console.WriteLine($"[Menu] clear marks: {string.Join(" | ", game.DungeonClearLabels.Select(l => l.enabled ? l.text : "-"))}");
    }

}
