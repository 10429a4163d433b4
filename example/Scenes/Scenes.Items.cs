using System;
using System.Collections.Generic;
using System.Linq;
using Constants;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Key = Translation.UICommonWordsKey;

/// <summary>
/// The item part of the Game scene: the sale, storage and equipment slots, the item
/// icon prefab, the drag layer, the tooltip, refining and the recipe book, and the hero's status
/// labels. The methods below do what the player's pointer does to them.
/// </summary>
public partial class GameScene
{
    public EventSystem EventSystem;

    // The three lists; slot i of a list shows entry i of ItemManager's list
    public List<ItemSlot> SellSlots = new List<ItemSlot>();
    public TextMeshProUGUI SellBoxCount;
    public List<ItemSlot> PendingSlots = new List<ItemSlot>();
    public TextMeshProUGUI PendingBoxCount;
    public List<ItemSlot> EquipmentSlots = new List<ItemSlot>();
    public ItemObj ItemPrefab;
    public PanelController BackPanel;

    // Tooltip
    public ItemDescription ItemDescription;
    public CanvasGroup ItemDescriptionGroup;
    public TextMeshProUGUI ItemDescriptionLabel;
    public Image ItemDescriptionBackground;

    // Refining
    public RefineButton RefineButton;
    public TextMeshProUGUI RefineLabel;
    public Animator AlchemiseAnimator;

    // Recipe book
    public PanelController RecipeBook;
    public RefinePatternController RecipeBookController;
    public TextMeshProUGUI RecipeHeader;
    public Transform RecipeRows;
    public Button RecipeBookOpenButton;
    public Button RecipeBookCloseButton;

    // The hero's status
    public TextMeshProUGUI HeroHpLabel;
    public TextMeshProUGUI HeroAttackLabel;

    /// <summary>
    /// Drags the item of one slot onto another as the pointer would: begin over the item, one frame
    /// of dragging over the target slot (the pointer reports the slot and the item in it), drop,
    /// then frames until the drop (and any refining effect) is done and the lists are redrawn.
    /// </summary>
    public void DragItem(ItemSlot from, ItemSlot to)
    {
        GameObject item = from.GetChildItemObj().gameObject;
        var pointer = new PointerEventData(EventSystem) { position = from.transform.position };
        PointAt(from);
        item.GetComponents<IBeginDragHandler>().ToList().ForEach(a => a.OnBeginDrag(pointer));
        Host.Frame();

        PointAt(to);
        pointer.position = to.transform.position;
        item.GetComponents<IDragHandler>().ToList().ForEach(a => a.OnDrag(pointer));
        Host.Frame();
        item.GetComponents<IEndDragHandler>().ToList().ForEach(a => a.OnEndDrag(pointer));
        Host.RunUntil(() => !GameManager.RPCGameStates.Contains(CGameState.DragingItem), 10);
        Host.Hovered.Clear();
        Host.RunSeconds(0.2f);
    }

    /// <summary>
    /// The pointer enters a slot (its highlight and tooltip answer) and stays while the tooltip fades in.
    /// </summary>
    public void Hover(ItemSlot slot)
    {
        PointAt(slot);
        var pointer = new PointerEventData(EventSystem) { position = slot.transform.position };
        slot.GetComponents<IPointerEnterHandler>().ToList().ForEach(a => a.OnPointerEnter(pointer));
        Host.RunSeconds(0.3f);
    }

    /// <summary>
    /// The pointer leaves the slot.
    /// </summary>
    public void Unhover(ItemSlot slot)
    {
        Host.Hovered.Clear();
        var pointer = new PointerEventData(EventSystem) { position = Vector2.zero };
        slot.GetComponents<IPointerExitHandler>().ToList().ForEach(a => a.OnPointerExit(pointer));
        Host.RunSeconds(0.3f);
    }

    /// <summary>
    /// What a raycast finds over a slot: the item in it (front) and the slot.
    /// </summary>
    private static void PointAt(ItemSlot slot)
    {
        Host.Hovered.Clear();
        ItemObj item = slot.GetChildItemObj();
        if (item != null)
        {
            Host.Hovered.Add(item.gameObject);
        }
        Host.Hovered.Add(slot.gameObject);
    }
}

public static partial class Scenes
{
    static partial void BuildItems(GameScene s)
    {
        // Pointer events need an event system; nothing else in the Game scene makes one.
        var eventSystem = Root("EventSystem");
        s.EventSystem = eventSystem.AddComponent<EventSystem>();
        s.UiRoots.Insert(0, eventSystem);

        var ui = s.Canvas;
        s.ItemPrefab = NewItemPrefab();

        // Sale shelf: 13 slots in the shop, then the sales box (index 13 on): one slot for each of
        // the 111 entries ItemManager keeps.
        s.SellBoxCount = ItemList<SellItemList, SellItemListController>(s, "Panel_SellItems", new Vector3(400, 500, 0),
            Key.Sales, Key.SalesBox, CGameObjectTag.SellItemList, "sellItemListObjs", s.SellSlots, 13, 98);

        // Storage: 6 slots taken to the dungeon, then the storage box (index 6 on), 62 in all.
        s.PendingBoxCount = ItemList<PendingItemList, PendingItemListController>(s, "Panel_PendingItems", new Vector3(1400, 500, 0),
            Key.Storage, Key.StorageBox, CGameObjectTag.PendingItemList, "pendingItemListObjs", s.PendingSlots, 6, 56);

        // Equipment: head, arm, arm, torso, other, in child order.
        var equipment = Ui<RectTransform>(ui, "EquipmentItemList").gameObject;
        equipment.transform.position = new Vector3(1700, 800, 0);
        Tag(equipment, CGameObjectTag.EquipmentItemList);
        Word(equipment, "Text_Equipment", Key.Equipment);
        s.EquipmentSlots.AddRange(Slots(s, equipment, 5));
        equipment.AddComponent<EquipmentItemList>();

        BuildHeroStatus(s);

        // A dragged item sits here while it moves.
        var dragLayer = Ui<RectTransform>(ui, "DragingItemTemp");
        Tag(dragLayer.gameObject, CGameObjectTag.DragingItemTemp);

        // The dark panel behind the lists while dragging or refining.
        s.BackPanel = Panel(ui, "Panel_Back");
        var backPanel = s.BackPanel.gameObject.AddComponent<BackPanelController>();
        Set(backPanel, "gameManager", s.GameManager);
        Set(backPanel, "backPanel", s.BackPanel);

        BuildTooltip(s);
        BuildRefining(s);
        BuildRecipeBook(s);
    }

    /// <summary>
    /// The sale or storage list: a panel with its titles ("Text_" + key), the box's item count
    /// (returned), one tagged bag of slots per count (ids 0, 1, ...) and the controller over them.
    /// </summary>
    private static TextMeshProUGUI ItemList<TBag, TController>(GameScene s, string name, Vector3 position, Key title, Key boxTitle,
        CGameObjectTag tag, string bagsField, List<ItemSlot> slots, params int[] counts) where TBag : Component where TController : Component
    {
        var panel = Ui<RectTransform>(s.Canvas, name).gameObject;
        panel.transform.position = position;
        Word(panel, "Text_" + title, title);
        Word(panel, "Text_" + boxTitle, boxTitle);
        var boxCount = Label(panel, "Text_BoxItemCount");
        var bags = new List<TBag>();
        for (int id = 0; id < counts.Length; id++)
        {
            var bag = Ui<TBag>(panel, typeof(TBag).Name + id);
            Set(bag, "id", id);
            Tag(bag.gameObject, tag);
            bags.Add(bag);
            slots.AddRange(Slots(s, bag.gameObject, counts[id]));
        }
        var controller = panel.AddComponent<TController>();
        Set(controller, "Text_BoxItemCount", boxCount);
        Set(controller, bagsField, bags);
        return boxCount;
    }

    /// <summary>
    /// An item icon: tagged Item, dragged by the player, previews refining while dragged.
    /// </summary>
    private static ItemObj NewItemPrefab()
    {
        var root = Root("ItemObj");
        root.AddComponent<RectTransform>();
        root.AddComponent<Image>();
        root.AddComponent<ItemObj>();
        root.AddComponent<DragDropItem>();
        root.AddComponent<AlchemyDescription>();
        Tag(root, CGameObjectTag.Item);
        return Prefab<ItemObj>(root);
    }

    /// <summary>
    /// Slots under a list object: background (0), hover image (1), the item icon goes at index 2.
    /// </summary>
    private static List<ItemSlot> Slots(GameScene s, GameObject parent, int count)
    {
        var slots = new List<ItemSlot>();
        for (int i = 0; i < count; i++)
        {
            var go = Child(parent, "ItemSlot" + i);
            go.AddComponent<RectTransform>();
            Tag(go, CGameObjectTag.ItemSlot);
            var background = Ui<Image>(go, "Image_Background");
            var hover = Ui<Image>(go, "Image_Hover");
            var slot = go.AddComponent<ItemSlot>();
            Set(slot, "itemObj", s.ItemPrefab);
            Set(go.AddComponent<DroppableItemSlot>(), "Image_background", background);
            Set(go.AddComponent<HoverHighlight>(), "Image_Hover", hover);
            var description = go.AddComponent<HoverItemDescription>();
            Set(description, "canvasScaler", s.CanvasScaler);
            Set(description, "itemManager", s.ItemManager);
            slots.Add(slot);
        }
        return slots;
    }

    private static void BuildHeroStatus(GameScene s)
    {
        var panel = Ui<RectTransform>(s.Canvas, "Panel_Status").gameObject;
        TextMeshProUGUI Status<T>(string name) where T : Component
        {
            var label = Label(panel, name);
            Set(label.gameObject.AddComponent<T>(), "mainCharaStatusManager", s.MainCharaStatusManager);
            return label;
        }
        Status<MainCharaLevelText>("Text_Level");
        s.HeroHpLabel = Status<MainCharaHPText>("Text_HP");
        s.HeroAttackLabel = Status<MainCharaAttackText>("Text_Attack");
        Status<MainCharaDefenseText>("Text_Defense");
        Status<MainCharaSpeedText>("Text_Speed");
        Status<MainCharaExpText>("Text_Exp");
        Status<MainCharaNeedLevelUpExpText>("Text_NeedLevelUpExp");
    }

    private static void BuildTooltip(GameScene s)
    {
        var go = Ui<RectTransform>(s.Canvas, "ItemDescription").gameObject;
        Tag(go, CGameObjectTag.ItemDescription);
        s.ItemDescriptionBackground = Ui<Image>(go, "Image_Background");
        s.ItemDescriptionLabel = Label(go, "Text_Description");
        s.ItemDescription = go.AddComponent<ItemDescription>();
        s.ItemDescriptionGroup = go.GetComponent<CanvasGroup>();
        Set(s.ItemDescription, "gameManager", s.GameManager);
        // One background per attribute, in CAttribute order.
        var backgrounds = Enum.GetNames(typeof(CAttribute)).Select(a => NewSprite("description_" + a.ToLowerInvariant())).ToList();
        Set(s.ItemDescription, "backgroundSprites", backgrounds);
        Set(s.ItemDescription, "Image_Background", s.ItemDescriptionBackground);
        Set(s.ItemDescription, "Text_Description", s.ItemDescriptionLabel);
    }

    private static void BuildRefining(GameScene s)
    {
        var button = NewButton(s.Canvas, "Button_Refine");
        s.RefineLabel = Label(button.gameObject, "Text_Label");
        s.RefineButton = button.gameObject.AddComponent<RefineButton>();
        Set(s.RefineButton, "gameManager", s.GameManager);
        Set(s.RefineButton, "Text_Label", s.RefineLabel);
        Set(s.RefineButton, "Image_NonRefine", NewSprite("button_refine_off"));
        Set(s.RefineButton, "Image_Refine", NewSprite("button_refine_on"));
        button.onClick.AddListener(s.RefineButton.SwitchRefineStatus);

        // The effect's animator has one state per rarity, named as CAlchemiseEffectAnimation.
        var effect = Ui<Image>(s.Canvas, "AlchemiseEffect").gameObject;
        Tag(effect, CGameObjectTag.AlchemiseEffect);
        s.AlchemiseAnimator = effect.AddComponent<Animator>();
        s.AlchemiseAnimator.runtimeAnimatorController = new RuntimeAnimatorController { name = "AlchemiseEffect" };
        effect.AddComponent<AlchemiseEffect>();
    }

    private static void BuildRecipeBook(GameScene s)
    {
        var row = Root("RefinePatternRow");
        row.AddComponent<RectTransform>();
        var rowScript = row.AddComponent<RefinePatternRow>();
        Set(rowScript, "Text_Number", Label(row, "Text_Number"));
        Set(rowScript, "Image_Item01", Ui<Image>(row, "Image_Item01"));
        Set(rowScript, "Text_Item01", Label(row, "Text_Item01"));
        Set(rowScript, "Image_Item02", Ui<Image>(row, "Image_Item02"));
        Set(rowScript, "Text_Item02", Label(row, "Text_Item02"));
        Set(rowScript, "Image_RefinedItem", Ui<Image>(row, "Image_RefinedItem"));
        Set(rowScript, "Text_RefinedItem", Label(row, "Text_RefinedItem", "?"));
        var rowPrefab = Prefab<RefinePatternRow>(row).gameObject;

        s.RecipeBookOpenButton = NewButton(s.Canvas, "Button_AlchemyPatterns", Key.AlchemyPatterns);
        s.RecipeBook = Panel(s.Canvas, "Panel_AlchemyPatterns");
        var book = s.RecipeBook.gameObject;
        s.RecipeHeader = Label(book, "Text_HeaderLabel");
        s.RecipeRows = Ui<RectTransform>(book, "Content");
        s.RecipeBookCloseButton = NewButton(book, "Button_Close", Key.Cancel);
        s.RecipeBookController = book.AddComponent<RefinePatternController>();
        Set(s.RecipeBookController, "refinedPatternsManager", s.RefinedPatternsManager);
        Set(s.RecipeBookController, "refinePatternRowPrefab", rowPrefab);
        Set(s.RecipeBookController, "Transform_scrollViewContent", s.RecipeRows);
        Set(s.RecipeBookController, "Text_HeaderLabel", s.RecipeHeader);
        s.RecipeBookOpenButton.onClick.AddListener(() => s.RecipeBook.OpenPanel(0.2f));
        s.RecipeBookCloseButton.onClick.AddListener(() => s.RecipeBook.ClosePanel(0.2f));
    }
}
