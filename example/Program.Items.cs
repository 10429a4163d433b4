using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Program
{
    /// <summary>
    /// With what the dungeon run brought home and the map's item balloons give:
    /// the player turns refining on with F and refines a pair that has a recipe, wears the new item
    /// (the head slot refuses it), stores an item, hovers for the tooltip and reads the recipe book.
    /// </summary>
    public static void PlayItems(GameScene game)
    {
        // Item balloons are clicked until the sale list holds a recipe's two items and two more,
        // one to store and one to sell.
        do
        {
            ClickMapEvent(game, "item", game.ItemBalloons);
        }
        while (Recipe(game) == null || game.ItemManager.RPSellItemList.Count < 4);
        PrintItems(game);
        Console.WriteLine($"[Items] hero: {game.HeroAttackLabel.text}, {game.HeroHpLabel.text}");

        // Refining: one of the pair dropped on the other; the new item takes the target's slot.
        var recipe = Recipe(game);
        var source = SaleSlot(game, recipe.bItemId);
        var target = SaleSlot(game, recipe.aItemId);
        Console.WriteLine($"[Refine] {game.RefineLabel.text}; press F");
        Host.PressKey(KeyCode.F);
        Host.RunFrames(2);
        Console.WriteLine($"[Refine] {game.RefineLabel.text}; drag {Name(source)} onto {Name(target)}");
        game.DragItem(source, target);
        var made = SaleSlot(game, recipe.alchemizedItemId);
        Console.WriteLine($"[Refine] {Name(made)} made (sound {Scenes.Se.Played.Last()}), recipes found {game.RefinedPatternsManager.RPRefinedPatterns.Count}");
        Host.PressKey(KeyCode.F);
        Host.RunFrames(2);

        // Wear it: the head slot refuses it, an arm slot takes it.
        string name = Name(made);
        game.DragItem(made, game.EquipmentSlots[0]);
        string head = Name(game.EquipmentSlots[0]);
        game.DragItem(made, game.EquipmentSlots[1]);
        Console.WriteLine($"[Items] drag {name} onto the head slot -> head {head}; onto an arm slot -> arm {Name(game.EquipmentSlots[1])} (sound {Scenes.Se.Played.Last()}); hero: {game.HeroAttackLabel.text}");

        var stored = game.SellSlots[game.ItemManager.RPSellItemList.Count - 1];
        name = Name(stored);
        game.DragItem(stored, game.PendingSlots[0]);
        Console.WriteLine($"[Items] drag {name} into storage (sound {Scenes.Se.Played.Last()})");
        PrintItems(game);

        game.Hover(game.EquipmentSlots[1]);
        Console.WriteLine($"[Tooltip] (alpha {game.ItemDescriptionGroup.alpha})\n{game.ItemDescriptionLabel.text.TrimEnd()}");
        game.Unhover(game.EquipmentSlots[1]);

        game.RecipeBookOpenButton.onClick.Invoke();
        Host.RunSeconds(0.3f);
        Console.WriteLine($"[Recipes] {game.RecipeHeader.text}");
        foreach (var row in game.RecipeRows.GetComponentsInChildren<RefinePatternRow>())
        {
            var labels = row.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Select(a => a.text);
            Console.WriteLine($"[Recipes] {string.Join("  ", labels)}");
        }
        game.RecipeBookCloseButton.onClick.Invoke();
        Host.RunSeconds(0.3f);
    }

    /// <summary>
    /// The first recipe whose two items are on the sale list, or null.
    /// </summary>
    private static Alchemy Recipe(GameScene game)
    {
        return LoadCSVUtils.LoadAlchemyList().FirstOrDefault(a => SaleSlot(game, a.aItemId) != null && SaleSlot(game, a.bItemId) != null);
    }

    /// <summary>
    /// The sale slot showing an item of the given id, or null.
    /// </summary>
    private static ItemSlot SaleSlot(GameScene game, int id)
    {
        return game.SellSlots.FirstOrDefault(a => a.GetChildItem()?.id == id);
    }

    private static string Name(ItemSlot slot)
    {
        return slot.GetChildItem()?.ItemName ?? "(empty)";
    }

    private static void PrintItems(GameScene game)
    {
        string List(List<ItemSlot> slots) =>
            string.Join(", ", slots.Where(a => a.GetChildItemObj() != null).Select(a => $"{a.Index}:{Name(a)}"));
        Console.WriteLine($"[Items] sale: {List(game.SellSlots)} (box {game.SellBoxCount.text})");
        Console.WriteLine($"[Items] storage: {List(game.PendingSlots)} (box {game.PendingBoxCount.text})");
        Console.WriteLine($"[Items] equipment: {List(game.EquipmentSlots)}");
    }
}
