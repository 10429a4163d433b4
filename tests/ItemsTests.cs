/*
 * Each test rebuilds the shop with Play.Fresh and Play.Shop, places items with Put, then acts
 * through the GameScene helpers (drags, hovers, button clicks, key presses) and runs frames before
 * reading slots, labels, played sounds and manager lists. State carries over inside a test, so
 * later asserts depend on the moves made before them.
 */
using System.Collections.Generic;
using System.Linq;
using Constants;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The Game scene as the start builds it: the three item lists, drag and drop, the
/// tooltip, refining and the recipe book. Items reach the lists through ItemManager, as a dungeon
/// run or a save brings them.
/// </summary>
public class ItemsTests
{
    /// <summary>
    /// Calls LoadItemList on every lookup; First throws if no item has the id, so a wrong id fails
    /// the test here rather than at an assert.
    /// </summary>
    private static Item Item(int id) => LoadCSVUtils.LoadItemList().First(a => a.id == id);

    private static void Put(GameScene game, CItemSlot list, params (int id, int index)[] items)
    {
        foreach (var (id, index) in items)
        {
            // Sale items are only appended, so the index in a sale tuple is ignored; callers pass
            // 0.
            if (list == CItemSlot.SELL)
            {
                game.ItemManager.AddItem(list, Item(id));
            }
            else
            {
                // Storage and worn items go to an exact slot by index instead.
                game.ItemManager.ChangeItem(list, Item(id), index);
            }
        }
        // Host.RunSeconds steps whole frames until 0.2 seconds of game time pass, so per-frame
        // work, scheduled actions, tweens and posted continuations run before the slots are read.
        Host.RunSeconds(0.2f);
    }

    /// <summary>
    /// Null when the slot holds no item, which lets asserts compare empty slots with null.
    /// </summary>
    private static int? Shown(ItemSlot slot) => slot.GetChildItem()?.id;

    /// <summary>
    /// Takes the text after ": ", so a label ending ": 25" gives 25; Split leaves no second part
    /// and indexing throws if the separator is missing.
    /// </summary>
    private static int Attack(GameScene game) => int.Parse(game.HeroAttackLabel.text.Split(": ")[1]);

    [Fact]
    public void ListsShowItemsInTheirSlotsWithBoxCountsAndWornStats()
    {
        Play.Fresh();
        var game = Play.Shop();
        int baseAttack = Attack(game);

        // The sale list full (111: 13 on the shelf, 98 in the box) and the last storage place (61):
        // every entry is shown in its slot and counted in its box.
        var sale = Enumerable.Range(0, 111).Select(i => i % 15 + 1).ToList();
        Put(game, CItemSlot.SELL, sale.Select(id => (id, 0)).ToArray());
        Put(game, CItemSlot.PENDING, (4, 61));
        Put(game, CItemSlot.EQUIPMENT, (12, 1));

        // The sequence comparison also needs exactly 111 sale slots, one per entry.
        Assert.Equal(sale.Select(id => (int?)id), game.SellSlots.Select(Shown));
        Assert.Equal("item_aqua_robe", game.SellSlots[14].GetChildItemObj().GetComponent<Image>().sprite.name);
        Assert.Equal("98", game.SellBoxCount.text);
        Assert.Equal(4, Shown(game.PendingSlots[61]));
        Assert.Equal("1", game.PendingBoxCount.text);
        Assert.Equal(12, Shown(game.EquipmentSlots[1]));
        // Item 12 in arm slot 1 adds 15 to the attack shown.
        Assert.Equal(baseAttack + 15, Attack(game));
    }

    [Fact]
    public void DragMovesASaleItemToStorageAndRefusesTheWrongBodySlot()
    {
        Play.Fresh();
        var game = Play.Shop();
        Put(game, CItemSlot.SELL, (1, 0), (2, 0));

        // A sword on the head slot: refused, back on the shelf.
        game.DragItem(game.SellSlots[0], game.EquipmentSlots[0]);
        Assert.Equal(1, Shown(game.SellSlots[0]));
        // A refused drag puts the item object back under its own slot.
        Assert.Same(game.SellSlots[0].transform, game.SellSlots[0].GetChildItemObj().transform.parent);
        Assert.Null(Shown(game.EquipmentSlots[0]));
        // The refused target's hover image stays on after the drop.
        Assert.True(game.EquipmentSlots[0].transform.Find("Image_Hover").GetComponent<Image>().enabled);

        game.DragItem(game.SellSlots[1], game.PendingSlots[2]);
        Assert.Equal(2, Shown(game.PendingSlots[2]));
        // Only the sword is left in the sale list once the cap moves to storage.
        Assert.Equal(new[] { 1 }, game.ItemManager.RPSellItemList.Select(a => a.id));
        Assert.Null(Shown(game.SellSlots[1]));
        Assert.Equal("SE/put_item_pending_item", Scenes.Se.Played.Last());
        Assert.Contains("SE/drag_item", Scenes.Se.Played);
        // The dragging state is cleared once the drop ends.
        Assert.DoesNotContain(CGameState.DragingItem, game.GameManager.RPCGameStates);
    }

    [Fact]
    public void WornItemsSwapOnTheirSlotAndLeaveOnlyForAnEmptyOrSameLocationStorageSlot()
    {
        Play.Fresh();
        var game = Play.Shop();
        int baseAttack = Attack(game);
        Put(game, CItemSlot.SELL, (7, 0));
        Put(game, CItemSlot.EQUIPMENT, (1, 1));
        Put(game, CItemSlot.PENDING, (2, 0));

        // The spear takes the sword's arm slot; the sword goes to the spear's shelf slot.
        game.DragItem(game.SellSlots[0], game.EquipmentSlots[1]);
        Assert.Equal(7, Shown(game.EquipmentSlots[1]));
        Assert.Equal(1, Shown(game.SellSlots[0]));
        // The spear adds 6 over base attack in place of the sword.
        Assert.Equal(baseAttack + 6, Attack(game));
        Assert.Equal("SE/put_item_equipment_list", Scenes.Se.Played.Last());

        // Storage holding a cap (head) refuses the spear (arm); an empty storage slot takes it.
        game.DragItem(game.EquipmentSlots[1], game.PendingSlots[0]);
        Assert.Equal(7, Shown(game.EquipmentSlots[1]));
        Assert.Equal(2, Shown(game.PendingSlots[0]));

        game.DragItem(game.EquipmentSlots[1], game.PendingSlots[1]);
        Assert.Equal(7, Shown(game.PendingSlots[1]));
        Assert.Null(Shown(game.EquipmentSlots[1]));
        // With the arm slot empty, attack falls back to its base value.
        Assert.Equal(baseAttack, Attack(game));
    }

    [Fact]
    public void AnEmptiedArmSlotRefusesAWornItemAsANeverUsedOneDoes()
    {
        Play.Fresh();
        var game = Play.Shop();
        Put(game, CItemSlot.EQUIPMENT, (10, 1), (1, 2));
        game.DragItem(game.EquipmentSlots[2], game.PendingSlots[0]);
        Assert.Null(Shown(game.EquipmentSlots[2]));

        // Slot 2 was emptied by the drag above, yet it refuses item 10 from slot 1.
        game.DragItem(game.EquipmentSlots[1], game.EquipmentSlots[2]);
        Assert.Equal(10, Shown(game.EquipmentSlots[1]));
        Assert.Null(Shown(game.EquipmentSlots[2]));
    }

    [Fact]
    public void TooltipShowsTheHoveredItemInTheCurrentLanguage()
    {
        Play.Fresh();
        Play.Title();
        // The language is set on the title screen before the shop is built, so the tooltip is
        // written in it.
        LanguageSetting.Instance.SetRPCLanguage(CLanguage.JA);
        var game = Play.Shop();
        Put(game, CItemSlot.SELL, (5, 0));

        game.Hover(game.SellSlots[0]);
        Assert.Equal(1f, game.ItemDescriptionGroup.alpha);
        string text = game.ItemDescriptionLabel.text;
        Assert.Contains("名前: 火の石\n", text);
        Assert.Contains("価格: 80 G\n", text);
        Assert.Contains("属性: 炎\n", text);
        Assert.Equal("description_fire", game.ItemDescriptionBackground.sprite.name);

        game.Unhover(game.SellSlots[0]);
        Assert.Equal(0f, game.ItemDescriptionGroup.alpha);
        // Hovering a slot with no item leaves the tooltip hidden.
        game.Hover(game.SellSlots[1]);
        Assert.Equal(0f, game.ItemDescriptionGroup.alpha);
    }

    [Fact]
    public void RefiningMakesTheRecipeResultInTheTargetSlotAndRecordsItOnce()
    {
        Play.Fresh();
        var game = Play.Shop();
        Put(game, CItemSlot.PENDING, (1, 0), (5, 1));
        Put(game, CItemSlot.SELL, (1, 0), (5, 0));
        // The button turns refining on as the F key does.
        game.RefineButton.GetComponent<Button>().onClick.Invoke();
        // Two frames let the click's effect reach the label.
        Host.RunFrames(2);
        Assert.Equal("Refine Mode ON", game.RefineLabel.text);

        // Fire stone onto the wooden sword: a flame sword (rarity A) in the sword's slot. On a
        // screen wider than the canvas, storage (x 1400 of 3840) is on the left half, so the preview
        // stands to its right, its 180 pixels scaled to the screen.
        Screen.SetResolution(3840, 2160, true);
        game.DragItem(game.PendingSlots[1], game.PendingSlots[0]);
        // 360 is the 180-pixel offset doubled for the 3840-wide screen.
        Assert.Equal(1400 + 360, game.ItemDescription.transform.position.x, 0.01f);
        Assert.Equal(12, Shown(game.PendingSlots[0]));
        Assert.Null(Shown(game.PendingSlots[1]));
        Assert.Contains("Name: Flame Sword\n", game.ItemDescriptionLabel.text);
        Assert.Equal("SE/alchemise_rarity_a", Scenes.Se.Played.Last());
        // Refining switches itself off after one refine.
        Assert.False(game.GameManager.RPIsRefining.Value);
        // Recipe 1 is recorded after the first refine.
        Assert.Equal(new[] { 1 }, game.RefinedPatternsManager.RPRefinedPatterns.Select(a => a.id));
        Assert.Equal("Refining Recipes ( 1/5 )", game.RecipeHeader.text);
        Assert.Equal("Flame Sword", Row(game, 0)[3]);

        // The same recipe the other way round (sword onto stone) counts once.
        game.DragItem(game.SellSlots[0], game.SellSlots[1]);
        // Both inputs are consumed and the flame sword (12) is all that remains.
        Assert.Equal(new[] { 12 }, game.ItemManager.RPSellItemList.Select(a => a.id));
        // The header still counts one, so the reversed pair adds no second record.
        Assert.Equal("Refining Recipes ( 1/5 )", game.RecipeHeader.text);
    }

    [Fact]
    public void RefiningRefusesPairsWithoutARecipeEmptySlotsAndWornGear()
    {
        Play.Fresh();
        var game = Play.Shop();
        Put(game, CItemSlot.SELL, (4, 0), (2, 0));
        Put(game, CItemSlot.EQUIPMENT, (1, 1));
        Put(game, CItemSlot.PENDING, (5, 0));
        Host.PressKey(KeyCode.F);
        Host.RunFrames(2);

        // Items 4 and 2 have no recipe, so the drop sound plays and nothing changes.
        game.DragItem(game.SellSlots[0], game.SellSlots[1]);
        Assert.Equal("SE/drop_item", Scenes.Se.Played.Last());
        // A drop onto an empty storage slot is not a refine and is refused in refine mode.
        game.DragItem(game.SellSlots[0], game.PendingSlots[3]);
        // Worn gear can't be refined onto.
        game.DragItem(game.PendingSlots[0], game.EquipmentSlots[1]);

        Assert.Equal(new int?[] { 4, 2 }, game.SellSlots.Take(2).Select(Shown));
        // Slot 3 stays empty, confirming item 4 did not move.
        Assert.Equal(new int?[] { 5, null, null, null }, game.PendingSlots.Take(4).Select(Shown));
        Assert.Equal(1, Shown(game.EquipmentSlots[1]));
        Assert.Empty(game.RefinedPatternsManager.RPRefinedPatterns);

        // A second F press turns refine mode back off.
        Host.PressKey(KeyCode.F);
        Host.RunFrames(2);
        Assert.Equal("Refine Mode OFF", game.RefineLabel.text);
    }

    [Fact]
    public void RecipeBookListsEveryRecipeWithUndiscoveredResultsHidden()
    {
        Play.Fresh();
        var game = Play.Shop();

        game.RecipeBookOpenButton.onClick.Invoke();
        // 0.3 seconds lets the book's opening change reach full alpha before it is checked.
        Host.RunSeconds(0.3f);
        Assert.Equal(1f, game.RecipeBook.GetComponent<CanvasGroup>().alpha);
        Assert.Equal("Refining Recipes ( 0/5 )", game.RecipeHeader.text);
        // Five rows, matching the 5 in the header.
        Assert.Equal(5, game.RecipeRows.childCount);
        Assert.Equal(new[] { "1.", "Wooden Sword", "Fire Stone", "?" }, Row(game, 0));
        Assert.Equal(new[] { "5.", "Flame Sword", "Old Gun", "?" }, Row(game, 4));

        game.RecipeBookCloseButton.onClick.Invoke();
        Host.RunSeconds(0.3f);
        Assert.Equal(0f, game.RecipeBook.GetComponent<CanvasGroup>().alpha);
    }

    private static List<string> Row(GameScene game, int index)
    {
        // Texts come in hierarchy order: number, two inputs, then the result, or "?" until it is
        // refined.
        return game.RecipeRows.GetChild(index).GetComponentsInChildren<TextMeshProUGUI>().Select(a => a.text).ToList();
    }
}
