/*
 * Drives the Game scene from the dungeon menu through unlocking, exploring, fighting and coming
 * home, and checks labels, renderers, sounds and the managers' reactive values. Buttons are
 * pressed by invoking onClick or hover handlers directly, and Host then runs virtual time so that
 * delays and animations settle before anything is read. Until runs frames until a condition holds,
 * failing after 120 seconds of game time, and keeps pressing Space during the clear dialogue so
 * that runs reach their end without help. Sounds are checked through Scenes.Se.Played and music
 * through Scenes.Bgm.CurrentPath.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Constants;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The Game scene as the start builds it: the dungeon menu, the release
/// dialogue, exploration, battle and the end of a run.
/// </summary>
public class DungeonsTests
{
    /// <summary>
    /// The half second lets the menu's CanvasGroup reach full alpha before a test reads it, as the
    /// first test asserts.
    /// </summary>
    private static GameScene OpenMenu()
    {
        var g = Play.Shop();
        g.DungeonButtonClick.onClick.Invoke();
        Host.RunSeconds(0.5f);
        return g;
    }

    /// <summary>
    /// Calls the listeners without any raycast or interactable check, then gives the reaction half
    /// a second of game time.
    /// </summary>
    private static void Click(Component c)
    {
        c.GetComponent<Button>().onClick.Invoke();
        Host.RunSeconds(0.5f);
    }

    /// <summary>
    /// Returns the labels of the current page in display order, so after a page change it shows
    /// that page's two entries.
    /// </summary>
    private static string[] Names(GameScene g) => g.DungeonNameLabels.Select(l => l.text).ToArray();

    private static List<int> Ids(IEnumerable<Item> items) => items.Select(i => i.id).ToList();

    /// <summary>Runs frames until done (calling watch before each), reading the clear dialogue on.</summary>
    private static void Until(GameScene g, Func<bool> done, Action watch = null)
    {
        // Wrapping RunUntil in Assert.True turns a run that never reaches done into a failed test
        // instead of a loop that never ends.
        Assert.True(Host.RunUntil(() =>
        {
            watch?.Invoke();
            // Space is pressed only on every 30th frame while the clear dialogue is up, which
            // leaves frames between presses in which watch can read each line.
            if (g.GameManager.RPCGameStates.Contains(CGameState.DungeonClearSerif) && Time.frameCount % 30 == 0)
            {
                Host.PressKey(KeyCode.Space);
            }
            return done();
        }, 120));
    }

    [Fact]
    public void MenuPagesAndHoverShowTheDungeons()
    {
        Play.Fresh();
        var g = OpenMenu();
        Assert.Equal(1f, g.DungeonMenuPanel.GetComponent<CanvasGroup>().alpha);
        Assert.False(g.GameManager.RPCanStartTime.Value);
        Assert.Equal(new[] { "Starting Meadow", "Whispering Forest" }, Names(g));

        // The handler is called with null event data, then two frames pass so the cursor, info
        // text, item list and image can update.
        g.DungeonNameButtons[1].OnPointerEnter(null);
        Host.RunFrames(2);
        Assert.True(g.DungeonCursors[1].enabled);
        Assert.False(g.DungeonCursors[0].enabled);
        Assert.Equal("A deep forest where the trees whisper.", g.DungeonInfoLabel.text);
        Assert.Equal("Herb, Iron Spear, Cloth Armor, Short Bow", g.DungeonItemsLabel.text);
        Assert.Equal("bg_forest", g.DungeonImage.sprite.name);
        Assert.Contains("SE/touch_menu", Scenes.Se.Played);

        // Page 2 holds only locked dungeons. Each name reads "Locked" with a red channel of 0.5,
        // while hover and info still work, here on the first entry.
        Click(g.DungeonPageButtons[1]);
        Assert.Equal(new[] { "Locked", "Locked" }, Names(g));
        Assert.Equal(0.5f, g.DungeonNameLabels[0].color.r);
        Assert.True(g.DungeonCursors[0].enabled);
        Assert.Equal("A dark cave guarded by golems.", g.DungeonInfoLabel.text);
    }

    [Fact]
    public void PayingThePriceReleasesTheDungeon()
    {
        Play.Fresh();
        var g = OpenMenu();
        Click(g.DungeonPageButtons[1]);
        // Clicking a locked entry opens the release dialogue instead of starting a run.
        Click(g.DungeonNameButtons[0]);
        Assert.True(g.ReleasePanel.gameObject.activeSelf);
        Assert.Equal("Caro", g.ReleaseTalker.text);
        Assert.Equal("Unlock Dim Cave for 500 G?", g.ReleaseContent.text);

        // Exactly the price is enough.
        g.CapitalManager.DecreaseCapital(g.CapitalManager.RPCapital.Value - 500);
        // Capital was cut to exactly 500, so a release that succeeds leaves 0.
        Click(g.ReleaseActionButton);
        Assert.Equal(0, g.CapitalManager.RPCapital.Value);
        Assert.Equal("Unlocked!", g.ReleaseContent.text);
        // Dim Cave is id 3, the first entry of page 2. With two entries per page, the id is page
        // index times 2 plus slot plus 1, so page index 1, slot 0 gives 3.
        Assert.Contains(3, g.DungeonManager.RPReleasedDungeonIds);

        // Space dismisses the success message; the panel closes and the menu shows the newly
        // released name.
        Host.PressKey(KeyCode.Space);
        Host.RunSeconds(0.5f);
        Assert.False(g.ReleasePanel.gameObject.activeSelf);
        Assert.Equal(1f, g.DungeonMenuPanel.GetComponent<CanvasGroup>().alpha);
        Assert.Equal(new[] { "Dim Cave", "Locked" }, Names(g));
    }

    [Fact]
    public void Release_TooLittleMoneyRefusesAndCancelReturns()
    {
        Play.Fresh();
        var g = OpenMenu();
        Click(g.DungeonPageButtons[1]);
        Click(g.DungeonNameButtons[1]);
        Assert.Equal("Unlock Flame Volcano for 3000 G?", g.ReleaseContent.text);
        var capital = g.CapitalManager.RPCapital.Value;
        // The refusal leaves capital unchanged and the dungeon locked.
        Click(g.ReleaseActionButton);
        Assert.Equal("Not enough money...", g.ReleaseContent.text);
        Assert.Equal(capital, g.CapitalManager.RPCapital.Value);
        // Return dismisses the message just as Space does.
        Host.PressKey(KeyCode.Return);
        Host.RunSeconds(0.5f);
        Assert.Equal("Locked", g.DungeonNameLabels[1].text);

        Click(g.DungeonNameButtons[1]);
        // Cancel closes the dialogue without paying, and the game stays in SelectingDungeon with
        // nothing released.
        Click(g.ReleaseCancelButton);
        Assert.False(g.ReleasePanel.gameObject.activeSelf);
        Assert.Equal(1f, g.DungeonMenuPanel.GetComponent<CanvasGroup>().alpha);
        Assert.Empty(g.DungeonManager.RPReleasedDungeonIds);
        Assert.Contains(CGameState.SelectingDungeon, g.GameManager.RPCGameStates);
    }

    [Fact]
    public void ExplorationWalksTheRoundsToTheBoss()
    {
        Play.Fresh();
        var g = OpenMenu();
        g.MainCharaStatusManager.SetExp(400);
        var hero = Scenes.Get<MainCharaMovement>(g.MainCharaMovementManager, "mainCharaMovement");
        // Before the run, the hero stands on the first point of the route.
        Assert.Equal(g.HeroRoute[0].transform.position, hero.transform.position);
        Click(g.DungeonNameButtons[1]);

        var rounds = new HashSet<string>();
        var monsters = new HashSet<string>();
        var alert = false;
        var drops = new List<int>();
        var obtained = 0;
        // The watch runs every frame. It records each rise in obtained items (a jump from 0 to 2
        // records 2), the round labels and monsters seen, and whether the boss alert ever showed.
        // The wait ends when round 4's battle starts.
        Until(g, () => g.DungeonManager.RPRound.Value == 4 && g.BattleManager.RPBattleState.Value == CBattleState.Start, () =>
        {
            var count = g.DungeonManager.RPObtainedItems.Count;
            if (count != obtained) drops.Add(count - obtained);
            obtained = count;
            if (g.RoundLabel.enabled) rounds.Add(g.RoundLabel.text);
            if (g.EnemyRenderer.enabled) monsters.Add(g.DungeonManager.RPMonster.Value.monsterName);
            alert |= g.BossAlertRenderer.enabled;
        });

        // During the dungeon the walking hero object is hidden, and the background shows the
        // forest.
        Assert.False(hero.gameObject.activeSelf);
        Assert.True(g.DungeonBackgroundRenderer.enabled);
        Assert.Equal("bg_forest", g.DungeonBackgroundRenderer.sprite.name);
        // The set is sorted before comparing because a HashSet keeps no order.
        Assert.Equal(new[] { "2/3", "3/3" }, rounds.OrderBy(r => r));
        Assert.Subset(new HashSet<string> { "Mushroom", "Goblin", "Bat", "Treant" }, monsters);
        Assert.Equal("Treant", g.DungeonManager.RPMonster.Value.monsterName);
        Assert.True(alert);
        Assert.Equal(3, Scenes.Se.Played.Count(p => p == "SE/boss_round"));
        Assert.Equal("BGM/boss", Scenes.Bgm.CurrentPath);
        // Each monster before the boss drops its item 1 to 3 times.
        Assert.Equal(3, drops.Count);
        Assert.All(drops, d => Assert.InRange(d, 1, 3));
        // At least one kill must give more than one drop. This relies on the repeatable Random
        // sequence of a Host run.
        Assert.Contains(drops, d => d > 1);
    }

    [Fact]
    public void FasterSideActsFirstAndDamageFollowsTheCalculator()
    {
        Play.Fresh();
        var g = OpenMenu();
        // Item id 1 is equipped in slot 1 before entering the first dungeon.
        var sword = LoadCSVUtils.LoadItemList().Find(i => i.id == 1);
        g.ItemManager.ChangeItem(CItemSlot.EQUIPMENT, sword, 1);
        Click(g.DungeonNameButtons[0]);
        var effects = new HashSet<string>();
        // The wait stops on whichever side's turn comes first.
        Until(g, () => g.BattleManager.RPBattleState.Value is CBattleState.AllyTurn or CBattleState.EnemyTurn);

        var monster = g.DungeonManager.RPMonster.Value;
        var status = g.MainCharaStatusManager;
        // A speed tie goes to the hero, because the comparison is >=.
        var first = status.RPSpeed.Value >= monster.speed ? CBattleState.AllyTurn : CBattleState.EnemyTurn;
        Assert.Equal(first, g.BattleManager.RPBattleState.Value);
        Assert.Equal(9, sword.availableCount);

        // Animator states are collected every frame so that the short SwordAttack state is caught
        // even if it ends before the damage label shows.
        Until(g, () => g.BattleManager.RPBattleState.Value == CBattleState.AllyTurn && g.DamageLabel.enabled,
            () => effects.Add(g.AllyAttackEffect.GetComponent<Animator>().CurrentState));
        var damage = int.Parse(g.DamageLabel.text);
        var spread = status.RPAttack.Value - monster.defense;
        // Damage must lie within 10 percent of attack minus defense, with both ends truncated; a
        // spread of 10, for example, allows roughly 9 to 11.
        Assert.InRange(damage, (int)(spread * 0.9f), (int)(spread * 1.1f));
        // Monster HP never goes below 0, even when the hit exceeds what is left.
        Assert.Equal(Math.Max(0, monster.hp - damage), g.DungeonManager.RPMonsterHp.Value);
        Assert.Equal($"{g.DungeonManager.RPMonsterHp.Value} / {monster.hp}", g.EnemyHpLabel.text);
        Assert.Equal($"{status.RPHp.Value} / 30", g.AllyHpLabel.text);
        Assert.Equal($"Attack: {monster.attack}", g.EnemyAttackLabel.text);
        Assert.Contains("SwordAttack", effects);
        Assert.Contains("SE/sword_attack", Scenes.Se.Played);

        var exp = "";
        // The exp label text is kept from the last frame it was visible. Round 2 means the first
        // monster is finished.
        Until(g, () => g.DungeonManager.RPRound.Value == 2, () => exp = g.ExpLabel.enabled ? g.ExpLabel.text : exp);
        Assert.Equal($"+{monster.exp}EXP", exp);
        Assert.Equal(monster.exp, status.RPExp.Value);
        // Single requires exactly one appearance row for this monster in dungeon 1, and every drop
        // collected must be its item.
        var drop = LoadCSVUtils.LoadDungeonAppearanceList().Where(a => a.monsterId == monster.id && a.dungeonId == 1).Single().dropItemId;
        Assert.InRange(g.DungeonManager.RPObtainedItems.Count, 1, 3);
        Assert.All(g.DungeonManager.RPObtainedItems, i => Assert.Equal(drop, i.id));
        // The collected drop spins (three whole turns) on its way to the list.
        Assert.True(Host.RunUntil(() => Math.Abs(g.DropItems[0].transform.rotation.z) > 0.5f, 3f));
        // Three more seconds let every drop reach the obtained list, whose child count must then
        // match the collected count.
        Host.RunSeconds(3f);
        Assert.Equal(g.DungeonManager.RPObtainedItems.Count, g.ObtainedItemList.transform.childCount);
    }

    [Fact]
    public void AWornItemWithOneUseLeftCountsInTheFirstRoundAndBreaksWhenALaterOneBegins()
    {
        Play.Fresh();
        var g = OpenMenu();
        var attack = g.MainCharaStatusManager.RPAttack.Value;
        var sword = LoadCSVUtils.LoadItemList().Find(i => i.id == 1);
        // The sword is set to one remaining use before it is equipped.
        sword.availableCount = 1;
        g.ItemManager.ChangeItem(CItemSlot.EQUIPMENT, sword, 1);
        Click(g.DungeonNameButtons[0]);

        // The first round of turns spends the last use, and the sword still strikes in it.
        Until(g, () => g.BattleManager.RPBattleState.Value == CBattleState.AllyTurn && g.DamageLabel.enabled);
        // After the first ally hit, the sword is still in slot 1 with 0 uses, and its bonus of 3
        // still counts toward attack.
        Assert.Same(sword, g.ItemManager.RPEquipmentItemList[1]);
        Assert.Equal(0, sword.availableCount);
        Assert.Equal(attack + 3, g.MainCharaStatusManager.RPAttack.Value);
        Assert.DoesNotContain("SE/equipment_broke", Scenes.Se.Played);

        // The sword leaves its slot only later. The battle's Turn counter reads 0 at that point,
        // and 0.2 seconds let the slot view and status catch up.
        Until(g, () => g.ItemManager.RPEquipmentItemList[1] == null);
        Assert.Equal(0, g.BattleManager.Turn);
        Host.RunSeconds(0.2f);
        Assert.Null(g.EquipmentSlots[1].GetChildItem());
        Assert.Equal(attack, g.MainCharaStatusManager.RPAttack.Value);
        Assert.Contains("SE/equipment_broke", Scenes.Se.Played);
    }

    [Fact]
    public void Damage_AttributesAndWornDefenseChangeBothSidesWithinTheSpread()
    {
        Play.Fresh();
        var g = Play.NewGame();
        var config = LoadCSVUtils.LoadCommonConfig();
        var level = LoadCSVUtils.LoadBaseStatusList()[0];
        var calculator = Scenes.Get<DamageCalculator>(g.BattleController, "damageCalculator");
        (int, int) Bounds(float damage) => ((int)(damage + damage * (config.RandomDamageLowerLimit / 100f)),
            (int)(damage + damage * (config.RandomDamageUpperLimit / 100f)));
        (int, int) Spread(Func<int> hit)
        {
            // Three hundred hits are sampled, and the test expects them to reach both ends of the
            // range.
            var hits = Enumerable.Range(0, 300).Select(_ => hit()).ToList();
            return (hits.Min(), hits.Max());
        }

        float advantage = 1 + config.Dominance, weakness = 1 - config.Inferior;
        // The worn item, the monster, and the rates of the hero's and the monster's hits (0: not checked).
        foreach (var (itemId, name, allyRate, enemyRate) in new[] { (10, "Fire Dragon", advantage, weakness), (8, "Salamander", weakness, advantage), (9, "Fire Dragon", 0f, 1f) })
        {
            var item = LoadCSVUtils.LoadItemList().Find(i => i.id == itemId);
            var monster = LoadCSVUtils.LoadMonsterList().Find(m => m.monsterName == name);
            // Each case equips its item in slot 0, replacing the previous case's item, and waits
            // 0.1 seconds so the worn list and status update.
            g.ItemManager.ChangeItem(CItemSlot.EQUIPMENT, item, 0);
            Host.RunSeconds(0.1f);
            // A copy of the worn list is taken so the calculator sees a fixed set of items during
            // sampling.
            var worn = g.ItemManager.RPEquipmentItemList.ToList();
            if (allyRate > 0)
            {
                // Expected hero damage uses the base level attack plus the item's attack, not
                // RPAttack, scaled by the attribute rate.
                Assert.Equal(Bounds((level.attack + item.attack - monster.defense) * allyRate),
                    Spread(() => calculator.CalcDamageWithAllyAttack(g.MainCharaStatusManager, worn, monster)));
            }
            // Expected monster damage subtracts both the level's defense and the worn item's
            // defense before the rate is applied.
            Assert.Equal(Bounds((monster.attack - level.defense - item.defense) * enemyRate),
                Spread(() => calculator.CalcDamageWithEnemyAttack(g.MainCharaStatusManager, worn, monster)));
        }
    }

    [Fact]
    public void BeatingTheBossClearsTheDungeonAndBringsTheDropsHome()
    {
        Play.Fresh();
        var g = OpenMenu();
        Click(g.DungeonNameButtons[0]);
        var lines = new List<string>();
        var levelUp = false;
        // Collects every line shown during the clear dialogue and whether the level-up label was
        // ever visible.
        Action watch = () =>
        {
            if (g.GameManager.RPCGameStates.Contains(CGameState.DungeonClearSerif)) lines.Add(g.ContentLabel.text);
            levelUp |= g.LevelUpLabel.enabled;
        };
        Until(g, () => g.MainCharaStatusManager.RPLevel.Value == 2, watch);
        // Twelve frames let the level-up settle, after which HP must read 36.
        Host.RunFrames(12);
        Assert.Equal(36, g.MainCharaStatusManager.RPHp.Value);

        Until(g, () => g.DungeonManager.RPDungeonState.Value == CDungeonState.None, watch);
        Host.RunFrames(2);
        Assert.Contains(1, g.DungeonManager.RPClearedDungeonIds);
        Assert.Contains("Cleared the meadow!", lines);
        Assert.True(levelUp);
        // The boss's drop, item 1, comes last and appears only once in the run's list.
        Assert.Equal(1, g.DungeonManager.RPObtainedItems.Last().id);
        Assert.Single(g.DungeonManager.RPObtainedItems, i => i.id == 1);
        // Clearing moves the run's items into the sell list in the same order.
        Assert.Equal(Ids(g.DungeonManager.RPObtainedItems), Ids(g.ItemManager.RPSellItemList));
        Assert.Equal("BGM/natsuyasuminotanken", Scenes.Bgm.CurrentPath);

        // Once GoingHome ends, the hero is back at the route start and the button reads "Dungeons"
        // again.
        Until(g, () => !g.GameManager.RPCGameStates.Contains(CGameState.GoingHome));
        var hero = Scenes.Get<MainCharaMovement>(g.MainCharaMovementManager, "mainCharaMovement");
        Assert.Equal(g.HeroRoute[0].transform.position, hero.transform.position);
        Assert.Equal("Dungeons", g.DungeonButtonLabel.text);
        // Only the cleared first entry shows its clear label.
        Assert.True(g.DungeonClearLabels[0].enabled);
        Assert.False(g.DungeonClearLabels[1].enabled);
    }

    [Fact]
    public void TheThirdPagesDeepCaveIsReleasedAndItsClearPlaysItsLines()
    {
        Play.Fresh();
        var g = OpenMenu();
        Click(g.DungeonPageButtons[2]);
        Assert.Equal(new[] { "Locked", "Locked" }, Names(g));
        // Adding 6000 guarantees enough for Deep Cave's 6000 price whatever capital a fresh game
        // starts with.
        g.CapitalManager.IncreaseCapital(6000);
        Click(g.DungeonNameButtons[0]);
        Assert.Equal("Unlock Deep Cave for 6000 G?", g.ReleaseContent.text);
        Click(g.ReleaseActionButton);
        Host.PressKey(KeyCode.Space);
        Host.RunSeconds(0.5f);
        Assert.Equal(new[] { "Deep Cave", "Locked" }, Names(g));

        // Experience 400 and item 14 in slot 1 are set before the Deep Cave run.
        g.MainCharaStatusManager.SetExp(400);
        g.ItemManager.ChangeItem(CItemSlot.EQUIPMENT, LoadCSVUtils.LoadItemList().Find(i => i.id == 14), 1);
        Click(g.DungeonNameButtons[0]);
        var lines = new List<string>();
        Until(g, () => g.DungeonManager.RPDungeonState.Value == CDungeonState.None, () =>
        {
            if (g.GameManager.RPCGameStates.Contains(CGameState.DungeonClearSerif)) lines.Add(g.ContentLabel.text);
        });
        // Deep Cave is id 5, the first entry of page index 2, which is 2 times 2 plus 0 plus 1.
        Assert.Contains(5, g.DungeonManager.RPClearedDungeonIds);
        Assert.Contains("Another dungeon cleared!", lines);
    }

    [Fact]
    public void Defeat_LosesTheRunsItemsAndHpRecoversAtHome()
    {
        Play.Fresh();
        var g = OpenMenu();
        Click(g.DungeonNameButtons[0]);
        // Waiting for round 2's walk makes sure the first battle's drops are already collected.
        Until(g, () => g.DungeonManager.RPRound.Value == 2 && g.DungeonManager.RPDungeonState.Value == CDungeonState.Walk);
        Assert.NotEmpty(g.DungeonManager.RPObtainedItems);
        // With HP at 1, the next enemy hit ends the run in defeat.
        g.MainCharaStatusManager.SetHP(1);

        var dying = false;
        // Dying counts only if the label text and the button sprite change in the same frame.
        Until(g, () => g.DungeonManager.RPDungeonState.Value == CDungeonState.None,
            () => dying |= g.DungeonButtonLabel.text == "Dying" && g.DungeonButtonImage.sprite == g.DyingSprite);
        Host.RunFrames(2);
        Assert.True(dying);
        // Defeat loses the run's items and sends nothing to the sell list.
        Assert.Empty(g.DungeonManager.RPObtainedItems);
        Assert.Empty(g.ItemManager.RPSellItemList);
        Assert.Empty(g.DungeonManager.RPClearedDungeonIds);
        Assert.Equal(0, g.MainCharaStatusManager.RPHp.Value);
        // Each clock tick at home gives back the configured share of max HP, rounded up.
        var step = (int)Math.Ceiling(g.MainCharaStatusManager.RPMaxHp.Value * LoadCSVUtils.LoadCommonConfig().RecoveryPercent / 100);
        // The first recovery tick must come within 2 seconds, and HP must equal exactly one step,
        // so only one tick has landed. For example, a max HP of 30 at 10 percent gives a step of
        // 3.
        Assert.True(Host.RunUntil(() => g.MainCharaStatusManager.RPHp.Value > 0, 2));
        Assert.Equal(step, g.MainCharaStatusManager.RPHp.Value);
    }

    [Fact]
    public void ReturnButton_BringsTheHeroHomeWithTheRunsItems()
    {
        Play.Fresh();
        var g = OpenMenu();
        Click(g.DungeonNameButtons[0]);
        Until(g, () => g.DungeonManager.RPRound.Value == 2 && g.DungeonManager.RPDungeonState.Value == CDungeonState.Walk);
        var ids = Ids(g.DungeonManager.RPObtainedItems);

        // During a run the dungeon button acts as a return. One frame is enough for "Returning"
        // and the Suspension state to appear.
        g.DungeonButtonClick.onClick.Invoke();
        Host.Frame();
        Assert.Equal("Returning", g.DungeonButtonLabel.text);
        Assert.Equal(CDungeonState.Suspension, g.DungeonManager.RPDungeonState.Value);
        Until(g, () => g.DungeonManager.RPDungeonState.Value == CDungeonState.None);
        Host.RunFrames(2);
        // Returning, unlike defeat, moves the run's items into the sell list in the same order,
        // but it clears no dungeon.
        Assert.Equal(ids, Ids(g.ItemManager.RPSellItemList));
        Assert.Empty(g.DungeonManager.RPClearedDungeonIds);
    }
}
