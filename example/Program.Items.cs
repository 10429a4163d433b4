using System;
using System.Linq;
using Constants;
using UnityEngine;

public static partial class Program
{
    /// <summary>
    /// Jobs 12-16: items come home, the player equips one, stores one, hovers for the tooltip,
    /// turns refining on with F, refines a pair and looks at the recipe book.
    /// </summary>
    public static void PlayItems(GameScene game)
    {
        // Items as a dungeon run brings them home: onto the sale list.
        PutOnSale(game, 1, 5, 7, 4, 2);
        Host.RunSeconds(0.2f);
        PrintItems(game);
        Console.WriteLine($"[Items] hero: {game.HeroAttackLabel.text}, {game.HeroHpLabel.text}");

        // Drag the spear (sale slot 2) onto the head slot: refused; then onto an arm slot.
        Console.WriteLine($"[Items] drag {Name(game.SellSlots[2])} onto the head slot");
        game.DragItem(game.SellSlots[2], game.EquipmentSlots[0]);
        PrintItems(game);
        Console.WriteLine($"[Items] drag {Name(game.SellSlots[2])} onto an arm slot");
        game.DragItem(game.SellSlots[2], game.EquipmentSlots[1]);
        Console.WriteLine($"[Items] sound {Scenes.Se.Played.Last()}; hero: {game.HeroAttackLabel.text}");

        Console.WriteLine($"[Items] drag {Name(game.SellSlots[3])} into storage");
        game.DragItem(game.SellSlots[3], game.PendingSlots[0]);
        Console.WriteLine($"[Items] sound {Scenes.Se.Played.Last()}");
        PrintItems(game);

        game.Hover(game.EquipmentSlots[1]);
        Console.WriteLine($"[Tooltip] (alpha {game.ItemDescriptionGroup.alpha})\n{game.ItemDescriptionLabel.text.TrimEnd()}");
        game.Unhover(game.EquipmentSlots[1]);

        Console.WriteLine($"[Refine] {game.RefineLabel.text}; press F");
        Host.PressKey(KeyCode.F);
        Host.RunFrames(2);
        Console.WriteLine($"[Refine] {game.RefineLabel.text}; drag {Name(game.SellSlots[1])} onto {Name(game.SellSlots[0])}");
        game.DragItem(game.SellSlots[1], game.SellSlots[0]);
        Console.WriteLine($"[Refine] sound {Scenes.Se.Played.Last()}, recipes found {game.RefinedPatternsManager.RPRefinedPatterns.Count}");
        PrintItems(game);
        Host.PressKey(KeyCode.F);
        Host.RunFrames(2);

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

    private static void PutOnSale(GameScene game, params int[] ids)
    {
        var items = LoadCSVUtils.LoadItemList();
        foreach (int id in ids)
        {
            game.ItemManager.AddItem(CItemSlot.SELL, items.First(a => a.id == id));
        }
    }

    private static string Name(ItemSlot slot)
    {
        return slot.GetChildItem()?.ItemName ?? "(empty)";
    }

    private static void PrintItems(GameScene game)
    {
        string List(System.Collections.Generic.List<ItemSlot> slots) =>
            string.Join(", ", slots.Where(a => a.GetChildItemObj() != null).Select(a => $"{a.Index}:{Name(a)}"));
        Console.WriteLine($"[Items] sale: {List(game.SellSlots)} (box {game.SellBoxCount.text})");
        Console.WriteLine($"[Items] storage: {List(game.PendingSlots)} (box {game.PendingBoxCount.text})");
        Console.WriteLine($"[Items] equipment: {List(game.EquipmentSlots)}");
    }
}
