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
/// The item part of the Game scene (jobs 12-16): the sale, storage and equipment slots, the item
/// icon prefab, the drag layer, the tooltip, refining and the recipe book, and the hero's status
/// labels. The methods below do what the player's pointer does to them.
/// </summary>
public partial class GameScene
{
    public EventSystem EventSystem;

    // The three lists; slot i of a list shows entry i of ItemManager's list
    public SellItemListController SellList;
    public List<ItemSlot> SellSlots = new List<ItemSlot>();
    public TextMeshProUGUI SellBoxCount;
    public PendingItemListController PendingList;
    public List<ItemSlot> PendingSlots = new List<ItemSlot>();
    public TextMeshProUGUI PendingBoxCount;
    public EquipmentItemList EquipmentList;
    public List<ItemSlot> EquipmentSlots = new List<ItemSlot>();
    public ItemObj ItemPrefab;
    public Transform DragLayer;
    public PanelController BackPanel;

    // Tooltip
    public ItemDescription ItemDescription;
    public CanvasGroup ItemDescriptionGroup;
    public TextMeshProUGUI ItemDescriptionLabel;
    public Image ItemDescriptionBackground;

    // Refining
    public RefineButton RefineButton;
    public TextMeshProUGUI RefineLabel;
    public AlchemiseEffect AlchemiseEffect;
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
    public TextMeshProUGUI HeroDefenseLabel;
    public TextMeshProUGUI HeroSpeedLabel;
    public TextMeshProUGUI HeroLevelLabel;
    public TextMeshProUGUI HeroExpLabel;
    public TextMeshProUGUI HeroNeedExpLabel;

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

        // Sale shelf: 13 slots in the shop, then the sales box (index 13 on).
        var sellPanel = Ui<RectTransform>(ui, "Panel_SellItems").gameObject;
        sellPanel.transform.position = new Vector3(400, 500, 0);
        Word(sellPanel, "Text_Sales", Key.Sales);
        Word(sellPanel, "Text_SalesBox", Key.SalesBox);
        s.SellBoxCount = Label(sellPanel, "Text_BoxItemCount");
        var sellBags = new List<SellItemList>();
        foreach (var (id, count) in new[] { (0, 13), (1, 7) })
        {
            var bag = Ui<SellItemList>(sellPanel, "SellItemList" + id);
            Set(bag, "id", id);
            Tag(bag.gameObject, CGameObjectTag.SellItemList);
            sellBags.Add(bag);
            s.SellSlots.AddRange(Slots(s, bag.gameObject, count));
        }
        s.SellList = sellPanel.AddComponent<SellItemListController>();
        Set(s.SellList, "Text_BoxItemCount", s.SellBoxCount);
        Set(s.SellList, "sellItemListObjs", sellBags);

        // Storage: 6 slots taken to the dungeon, then the storage box (index 6 on).
        var pendingPanel = Ui<RectTransform>(ui, "Panel_PendingItems").gameObject;
        pendingPanel.transform.position = new Vector3(1400, 500, 0);
        Word(pendingPanel, "Text_Storage", Key.Storage);
        Word(pendingPanel, "Text_StorageBox", Key.StorageBox);
        s.PendingBoxCount = Label(pendingPanel, "Text_BoxItemCount");
        var pendingBags = new List<PendingItemList>();
        foreach (var (id, count) in new[] { (0, 6), (1, 6) })
        {
            var bag = Ui<PendingItemList>(pendingPanel, "PendingItemList" + id);
            Set(bag, "id", id);
            Tag(bag.gameObject, CGameObjectTag.PendingItemList);
            pendingBags.Add(bag);
            s.PendingSlots.AddRange(Slots(s, bag.gameObject, count));
        }
        s.PendingList = pendingPanel.AddComponent<PendingItemListController>();
        Set(s.PendingList, "Text_BoxItemCount", s.PendingBoxCount);
        Set(s.PendingList, "pendingItemListObjs", pendingBags);

        // Equipment: head, arm, arm, torso, other, in child order.
        var equipment = Ui<RectTransform>(ui, "EquipmentItemList").gameObject;
        equipment.transform.position = new Vector3(1700, 800, 0);
        Tag(equipment, CGameObjectTag.EquipmentItemList);
        Word(equipment, "Text_Equipment", Key.Equipment);
        s.EquipmentSlots.AddRange(Slots(s, equipment, 5));
        s.EquipmentList = equipment.AddComponent<EquipmentItemList>();

        BuildHeroStatus(s);

        // A dragged item sits here while it moves.
        var dragLayer = Ui<RectTransform>(ui, "DragingItemTemp");
        Tag(dragLayer.gameObject, CGameObjectTag.DragingItemTemp);
        s.DragLayer = dragLayer;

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
        s.HeroLevelLabel = Status<MainCharaLevelText>("Text_Level");
        s.HeroHpLabel = Status<MainCharaHPText>("Text_HP");
        s.HeroAttackLabel = Status<MainCharaAttackText>("Text_Attack");
        s.HeroDefenseLabel = Status<MainCharaDefenseText>("Text_Defense");
        s.HeroSpeedLabel = Status<MainCharaSpeedText>("Text_Speed");
        s.HeroExpLabel = Status<MainCharaExpText>("Text_Exp");
        s.HeroNeedExpLabel = Status<MainCharaNeedLevelUpExpText>("Text_NeedLevelUpExp");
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
        button.onClick.AddListener(s.RefineButton.OnClick);

        // The effect's animator has one state per rarity, named as CAlchemiseEffectAnimation.
        var effect = Ui<Image>(s.Canvas, "AlchemiseEffect").gameObject;
        Tag(effect, CGameObjectTag.AlchemiseEffect);
        s.AlchemiseAnimator = effect.AddComponent<Animator>();
        s.AlchemiseAnimator.runtimeAnimatorController = new RuntimeAnimatorController { name = "AlchemiseEffect" };
        s.AlchemiseEffect = effect.AddComponent<AlchemiseEffect>();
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
