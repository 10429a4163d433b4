/*
 * Keeps three item collections (a sale list, pending slots and equipment slots) plus the item and
 * slot currently being dragged. Start fills the pending and equipment lists with null placeholders
 * for fixed-size slot grids and loads the item master list from CSV. It then restores saved items
 * into their slots and adds items brought back from a dungeon to the sale list whenever the
 * dungeon state returns to None. Selling a sale-list item adds money, shows a speech balloon with
 * the price, removes the item by index and plays an animation; one overload doubles the price on
 * attribute bonus days.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Constants;
using System.Linq;

public class ItemManager : MonoBehaviour
{
    [SerializeField]
    private DateTimeManager dateTimeManager;
    [SerializeField]
    private DungeonManager dungeonManager;
    [SerializeField]
    private CapitalManager capitalManager;
    [SerializeField]
    private SisterCharaMovement sisterCharaMovement;
    [SerializeField]
    private SisterTalkController sisterTalkController;

    private List<Item> itemList;
    private ReactiveProperty<Item> rpDraggingItem = new ReactiveProperty<Item>();
    private ReactiveProperty<CItemSlot> rpDraggingCItemSlot = new ReactiveProperty<CItemSlot>();
    private ReactiveCollection<Item> rpSellItemList = new ReactiveCollection<Item>();
    private ReactiveCollection<Item> rpPendingItemList = new ReactiveCollection<Item>();
    private ReactiveCollection<Item> rpEquipmentItemList = new ReactiveCollection<Item>();
    /// <summary>
    /// Pending and equipment lists are pre-filled to these sizes with nulls, so their counts start
    /// at the cap. The sale list starts empty and grows up to its cap.
    /// </summary>
    private const int pendingItemListMax = 62;
    private const int equipmentItemListMax = 5;
    private const int sellItemListMax = 111;

    public IReadOnlyReactiveProperty<Item> RPDraggingItem => rpDraggingItem;
    public IReadOnlyReactiveProperty<CItemSlot> RPDraggingCItemSlot => rpDraggingCItemSlot;
    public IReadOnlyReactiveCollection<Item> RPSellItemList => rpSellItemList;
    public IReadOnlyReactiveCollection<Item> RPPendingItemList => rpPendingItemList;
    public IReadOnlyReactiveCollection<Item> RPEquipmentItemList => rpEquipmentItemList;

    // Start is called before the first frame update
    void Start()
    {
        for (var i = 0; i < pendingItemListMax; i ++)
        {
            // Because the list is already full, AddItem for PENDING is refused from here on, and
            // pending items are placed with ChangeItem at an index instead.
            this.rpPendingItemList.Add(null);
        }
        for (var i = 0; i < equipmentItemListMax; i ++)
        {
            this.rpEquipmentItemList.Add(null);
        }
        // Master data in which saved items and their type names are looked up by id.
        itemList = LoadCSVUtils.LoadItemList();
        // Each time the dungeon state becomes None, every obtained item is copied into the sale
        // list, up to the cap.
        dungeonManager.RPDungeonState
            .ObserveEveryValueChanged(a => a.Value)
            .Subscribe(dungeonState => {
                // ObserveEveryValueChanged samples once per frame and also emits the first sample,
                // so a None state at startup also copies whatever obtained items exist at that
                // moment. Items beyond the sale cap are dropped by AddItem.
                if (dungeonState == CDungeonState.None)
                {
                    dungeonManager.RPObtainedItems.ToList().ForEach(a => {
                        // Each obtained item is copied, so the sale list gets its own instance
                        // rather than sharing one with the dungeon's list.
                        a = CreateItemInstance(a);
                        AddItem(CItemSlot.SELL, a);
                    });
                }
            })
            .AddTo(gameObject);

        // 売却品一覧
        if (!SaveDataLoadingManager.Instance.isNewGame)
        {
            GetLoadItemList(CItemSlot.SELL).ForEach(item => {
                Item _item = itemList.Find(i => i.id == item.id);
                // Writes the saved count onto the master entry in itemList before copying it, so
                // the copy carries the saved count.
                _item.availableCount = item.availableCount;
                _item = CreateItemInstance(_item);
                AddItem(CItemSlot.SELL, _item);
            });

            foreach (var indexGroupByCItemSlot in GetLoadItemList(CItemSlot.PENDING).Select((x, i) => (x, i)))
            {
                Item item = indexGroupByCItemSlot.x;
                int index = indexGroupByCItemSlot.i;
                // An id of 0 marks an empty saved slot, which stays null. Because the enumeration
                // index is used, every other item lands back in its saved slot.
                if (item.id != 0)
                {
                    Item _item = itemList.Find(i => i.id == item.id);
                    _item.availableCount = item.availableCount;
                    _item = CreateItemInstance(_item);
                    ChangeItem(CItemSlot.PENDING, _item, index);
                }
            }

            foreach (var indexGroupByCItemSlot in GetLoadItemList(CItemSlot.EQUIPMENT).Select((x, i) => (x, i)))
            {
                Item item = indexGroupByCItemSlot.x;
                int index = indexGroupByCItemSlot.i;
                if (item.id != 0)
                {
                    Item _item = itemList.Find(i => i.id == item.id);
                    _item.availableCount = item.availableCount;
                    _item = CreateItemInstance(_item);
                    ChangeItem(CItemSlot.EQUIPMENT, _item, index);
                }
            }
        }
    }

    /// <summary>
    /// Saved lists pass through CheckItemTypeName first; a slot kind not listed here returns null.
    /// </summary>
    private List<Item> GetLoadItemList(CItemSlot cItemSlot)
    {
        var saveData = SaveDataLoadingManager.Instance.GetCurrentSaveData();
        switch (cItemSlot)
        {
            case CItemSlot.SELL:
                return CheckItemTypeName(saveData.SellItems);
            case CItemSlot.PENDING:
                return CheckItemTypeName(saveData.PendingItems);
            case CItemSlot.EQUIPMENT:
                return CheckItemTypeName(saveData.EquipmentItems);
            default:
                return null;
        }
    }

    public void SetDraggingItem(Item item)
    {
        this.rpDraggingItem.Value = item;
    }

    public void SetDraggingCItemSlot(CItemSlot cItemSlot)
    {
        this.rpDraggingCItemSlot.Value = cItemSlot;
    }

    public void AddItem(CItemSlot cItemSlot, Item item)
    {
        switch (cItemSlot)
        {
            case CItemSlot.SELL:
                // Additions over the cap are dropped silently; equipment has no cap check here.
                if (rpSellItemList.Count >= sellItemListMax) return;
                this.rpSellItemList.Add(item);
                break;
            case CItemSlot.PENDING:
                if (rpPendingItemList.Count >= pendingItemListMax) return;
                this.rpPendingItemList.Add(item);
                break;
            case CItemSlot.EQUIPMENT:
                this.rpEquipmentItemList.Add(item);
                break;
            default:
                break;
        }
    }

    public void ChangeItem(CItemSlot cItemSlot, Item item, int index)
    {
        switch (cItemSlot)
        {
            case CItemSlot.SELL:
                // Sale and pending lists ignore indexes at or past the end rather than growing;
                // equipment writes directly.
                if (index >= rpSellItemList.Count) break;
                this.rpSellItemList[index] = item;
                break;
            case CItemSlot.PENDING:
                if (index >= rpPendingItemList.Count) break;
                this.rpPendingItemList[index] = item;
                break;
            case CItemSlot.EQUIPMENT:
                this.rpEquipmentItemList[index] = item;
                break;
            default:
                break;
        }
    }

    public void RemoveAtItem(CItemSlot cItemSlot, int index = -1)
    {
        // The default of -1 makes a call without an index do nothing.
        if (index <= -1) return;
        switch (cItemSlot)
        {
            case CItemSlot.SELL:
                if (index >= rpSellItemList.Count) break;
                this.rpSellItemList.RemoveAt(index);
                break;
            case CItemSlot.PENDING:
                if (index >= rpPendingItemList.Count) break;
                this.rpPendingItemList.RemoveAt(index);
                break;
            case CItemSlot.EQUIPMENT:
                this.rpEquipmentItemList.RemoveAt(index);
                break;
            default:
                break;
        }
    }

    public void InsertItem(CItemSlot cItemSlot, Item item, int index)
    {
        if (index <= -1) return;
        switch (cItemSlot)
        {
            case CItemSlot.SELL:
                // For sale and pending lists, Insert needs an index below Count, so it cannot
                // append at the end; AddItem does that.
                if (index >= rpSellItemList.Count) break;
                this.rpSellItemList.Insert(index, item);
                break;
            case CItemSlot.PENDING:
                if (index >= rpPendingItemList.Count) break;
                this.rpPendingItemList.Insert(index, item);
                break;
            case CItemSlot.EQUIPMENT:
                this.rpEquipmentItemList.Insert(index, item);
                break;
            default:
                break;
        }
    }

    public void ClearItemList(CItemSlot cItemSlot)
    {
        switch (cItemSlot)
        {
            case CItemSlot.SELL:
                rpSellItemList.Clear();
                break;
            case CItemSlot.PENDING:
                // Clearing also drops the null placeholders, after which ChangeItem ignores every
                // pending index.
                rpPendingItemList.Clear();
                break;
            case CItemSlot.EQUIPMENT:
                rpEquipmentItemList.Clear();
                break;
            default:
                break;
        }
    }

    public void BuyItem(Item item, int index)
    {
        // The cast makes the sum long. On a bonus day the price is counted twice: salePrice 100
        // with a matching attribute gives 200, otherwise 100.
        long salePrice = (long)item.salePrice + (CheckSaleItem(item.cAttribute) ? item.salePrice : 0);
        SEController.SelledItem();
        this.capitalManager.IncreaseCapital(salePrice);
        // The balloon text comes from the tweet with Id 1, used as a template that takes the price
        // as its one parameter.
        string texts = LoadCSVUtils.LoadSisterEventTweets().FirstOrDefault(a => a.Id == 1).Content;

        // 外部文字をパラメータに代入
        string translatedText = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationWordWithParamList(texts, new List<string>()
            {
                salePrice + "",
            }
        );
        this.sisterTalkController.GenerateBalloon(translatedText, 3000);

        // Removal is by index, so index must be the item's current position in the sale list;
        // every item after it shifts down by one.
        RemoveAtItem(CItemSlot.SELL, index);
        this.sisterCharaMovement.AnimateGiveItem();
    }

    /// <summary>
    /// Works like the other overload, except that the caller supplies the final price and no sale
    /// sound is played here.
    /// </summary>
    public void BuyItem(Item item, int index, long salePrice)
    {
        this.capitalManager.IncreaseCapital(salePrice);
        string texts = LoadCSVUtils.LoadSisterEventTweets().FirstOrDefault(a => a.Id == 1).Content;

        // 外部文字をパラメータに代入
        string translatedText = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationWordWithParamList(texts, new List<string>()
            {
                salePrice + "",
            }
        );
        this.sisterTalkController.GenerateBalloon(translatedText, 3000);

        RemoveAtItem(CItemSlot.SELL, index);
        this.sisterCharaMovement.AnimateGiveItem();
    }
    // 曜日によって適性がつくようになる
    private bool CheckSaleItem(CAttribute cAttribute)
    {
        // Uses the day of the month modulo 7, not DayOfWeek, so the 8th and the 15th both give 1
        // whatever weekday they fall on.
        CDay cDay = (CDay)(dateTimeManager.RPDateTime.Value.Day % 7);
        bool result = false;
        CAttribute bonusAttribute = CAttribute.None;
        switch (cDay)
        {
            // アイビー
            case CDay.Monday:
                result = true;
                // On this day the bonus goes to items whose attribute is None.
                bonusAttribute = CAttribute.None;
                break;
            // マシロ
            case CDay.Tuesday:
                result = true;
                bonusAttribute = CAttribute.Grass;
                break;
            // サザメ
            case CDay.Wednesday:
                result = true;
                bonusAttribute = CAttribute.Water;
                break;
            // ルビー
            case CDay.Thursday:
                result = true;
                bonusAttribute = CAttribute.Fire;
                break;
            // Any other day gives no bonus for any attribute.
            default:
                result = false;
                break;
        }
        return result && cAttribute == bonusAttribute;
    }

    private Item CreateItemInstance(Item item)
    {
        // Builds a new Item with the same field values, so later changes to one slot's item, such
        // as its availableCount, do not reach the source object or other slots.
        item = new Item(
            id: item.id,
            cRarity: item.cRarity,
            fileName: item.fileName,
            itemName: item.ItemName,
            salePrice: item.salePrice,
            hp: item.hp,
            attack: item.attack,
            defense: item.defense,
            speed: item.speed,
            cAttribute: item.cAttribute,
            cEquipmentLocation: item.cEquipmentLocation,
            availableCount: item.availableCount,
            description: item.Description,
            typeName: item.TypeName
        );
        return item;
    }

    private List<Item> CheckItemTypeName(List<Item> items)
    {
        List<Item> newItemList = new List<Item>();
        items.ForEach(item => {
            // Saved items that have an id but a TypeName of NotSet get the type name from the
            // master list. They are changed in place and kept in order, so slot indexes from the
            // save still line up.
            if (item.id != 0 && item.TypeName == CTypeName.NotSet)
            {
                CTypeName cTypeName = itemList.Find(a => a.id == item.id).TypeName;
                item.TypeName = cTypeName;
                newItemList.Add(item);
            }
            else
            {
                newItemList.Add(item);
            }
        });
        return newItemList;
    }
}
