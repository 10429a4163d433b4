/*
 * Lets the player drag an item's UI object between item slots, either moving or swapping it
 * through ItemManager or, while the game is in the Refining state, combining it with the item in
 * the target slot into a new item. OnBeginDrag records the origin slot and the item, then moves
 * the object under a shared temporary parent. OnDrag follows the pointer and highlights the
 * front-most slot under it. OnEndDrag takes the first slot hit and calls ReplaceItems or
 * RefineItems, then either returns the object to LeanPool or puts it back in its origin slot.
 * GetItemData turns a slot kind and a flat index into the item shown there. GameManager's
 * RPIsRefining flag is set for the length of a refine animation, and while it is set all three
 * drag handlers do nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using Lean.Pool;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class DragDropItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// The serialized value is replaced in Start by the object tagged DragingItemTemp. The dragged
    /// object is reparented to it while it moves.
    /// </summary>
    [SerializeField] private Transform dragingItemTemp;

    /// <summary>
    /// Holds the hover overlays of the objects tagged ItemSlot that exist when Start runs. Slots
    /// created later are not in this list, so OnDrag never highlights or clears them.
    /// </summary>
    List<HoverHighlight> itemListWithHoverHighlight = new();

    GameManager gameManager;
    ItemManager itemManager;
    RefinedPatternsManager refinedPatternsManager;

    /// <summary>
    /// The slot the drag started from, taken from the parent in OnBeginDrag. It is used for the
    /// same-slot check and to put the object back.
    /// </summary>
    ItemSlot dragingItemSlotObj;
    ItemObj dragingItemObj;
    /// <summary>
    /// The item data this object carried at drag start. ReplaceItems and RefineItems write this
    /// value into ItemManager rather than rereading the origin slot.
    /// </summary>
    Item dragingItem;
    /// <summary>
    /// The ItemObj on this same GameObject.
    /// </summary>
    ItemObj itemObj;

    private void Start() {
        gameManager = GameObject.FindGameObjectWithTag(Constants.CGameObjectTag.GameManager.ToString()).GetComponent<GameManager>();
        itemManager = GameObject.FindGameObjectWithTag(Constants.CGameObjectTag.ItemManager.ToString())
            .GetComponent<ItemManager>();
        refinedPatternsManager = GameObject.FindGameObjectWithTag(Constants.CGameObjectTag.RefinedPatternsManager.ToString()).GetComponent<RefinedPatternsManager>();
        dragingItemTemp = GameObject.FindGameObjectWithTag(Constants.CGameObjectTag.DragingItemTemp.ToString()).GetComponent<Transform>();
        itemObj = GetComponent<ItemObj>();
        // Each tagged slot is expected to carry a HoverHighlight. A slot without one adds a null
        // entry to the list.
        GameObject.FindGameObjectsWithTag(Constants.CGameObjectTag.ItemSlot.ToString()).ToList().ForEach(a => { itemListWithHoverHighlight.Add(a.GetComponent<HoverHighlight>()); });
    }

    public void OnBeginDrag(PointerEventData eventData) {
        // No drag starts while RPIsRefining is true, which RefineItems keeps set for the length of
        // its animation.
        if (gameManager.RPIsRefining.Value) return;
        SEController.DragItem();
        gameManager.AddGameStates(Constants.CGameState.DragingItem);
        dragingItem = itemObj.item;
        // This must be read before SetParent below, because afterwards the parent is the temporary
        // container.
        dragingItemSlotObj = transform.parent.GetComponent<ItemSlot>();
        gameObject.transform.SetParent(dragingItemTemp);
        // ItemManager is told which item and which slot kind are being dragged. OnEndDrag later
        // clears the item but not the slot kind.
        itemManager.SetDraggingItem(dragingItem);
        itemManager.SetDraggingCItemSlot(dragingItemSlotObj.CItemSlot);
    }

    public void OnDrag(PointerEventData eventData) {
        if (gameManager.RPIsRefining.Value) return;
        // The object follows the pointer on every drag event.
        transform.position = eventData.position;

        List<RaycastResult> results = new();
        EventSystem.current.RaycastAll(eventData, results);

        HoverHighlight hoverHighlight = null;

        // RaycastAll lists hits front-most first. After the reverse, the last assignment in the
        // loop below wins, so the chosen slot is still the front-most ItemSlot that has a
        // HoverHighlight.
        results.Reverse();
        results.ForEach(hit => {
            if (hit.gameObject.CompareTag(Constants.CGameObjectTag.ItemSlot.ToString()) && hit.gameObject.GetComponent<HoverHighlight>()) {
                hoverHighlight = hit.gameObject.GetComponent<HoverHighlight>();
            }
        });
        // Exactly one collected slot is lit and all others are cleared. If no slot is under the
        // pointer, hoverHighlight stays null and every slot is cleared.
        itemListWithHoverHighlight.ForEach(a => {
            if (a == hoverHighlight) {
                a.HighlightSlot();
            } else {
                a.NonHighlightSlot();
            }
        });
    }

    /// <summary>
    /// This is async void, so the caller does not wait. The DragingItem state and the dragging item
    /// stay set until the refine animation awaited below has finished.
    /// </summary>
    public async void OnEndDrag(PointerEventData eventData) {
        if (gameManager.RPIsRefining.Value) return;
        List<RaycastResult> results = new();
        EventSystem.current.RaycastAll(eventData, results);

        // 錬金(Drag中)
        if (gameManager.RPCGameStates.Contains(Constants.CGameState.Refining)) {
            // Only the first ItemSlot-tagged hit counts. Every path through this loop ends with
            // break.
            bool refineFlag = false;
            ItemSlot targetItemSlotObj = null;
            foreach (var r in results) {
                if (r.gameObject.CompareTag(Constants.CGameObjectTag.ItemSlot.ToString()) == false) continue;

                targetItemSlotObj = r.gameObject.GetComponent<ItemSlot>();
                // If the hit has no ItemSlot, or its DroppableItemSlot refuses drops, the search
                // ends with refineFlag still false.
                if (targetItemSlotObj == null || r.gameObject.GetComponent<DroppableItemSlot>().canDropItem == false) break;
                // Dropping back onto the origin slot (same kind and same index) is never a refine.
                if (dragingItemSlotObj.CItemSlot == targetItemSlotObj.CItemSlot && dragingItemSlotObj.Index == targetItemSlotObj.Index) {
                    refineFlag = false;
                    break;
                }
                (refineFlag, _) = await RefineItems(dragingItemSlotObj, targetItemSlotObj);
                break;
            }

            // On success the dragged object goes back to the pool, because its item was removed
            // from the origin list. RPIsRefining, which RefineItems set to true, is cleared here.
            if (refineFlag) {
                LeanPool.Despawn(this.gameObject);
                gameManager.SetRPIsRefining(false);
            } else {
                // A failed recipe, a refused slot, the origin slot, or a drop on no slot all play
                // the drop sound and snap the object back.
                SEController.DropItem();
                ResetItemPos();
            }
            // 通常交換
        } else {
            bool replaceFlag = false;
            // The same first-ItemSlot-hit rule applies as in the refine branch, but here drop
            // permission is checked before the ItemSlot component is fetched.
            foreach (var r in results) {
                if (r.gameObject.CompareTag(Constants.CGameObjectTag.ItemSlot.ToString()) == false) continue;
                if (r.gameObject.GetComponent<DroppableItemSlot>().canDropItem == false) break;

                var targetItemSlotObj = r.gameObject.GetComponent<ItemSlot>();
                if (targetItemSlotObj == null) break;

                // Dropping onto the same slot plays the drop sound and changes nothing. Unlike the
                // refine branch, a drop on no slot plays no sound.
                if (dragingItemSlotObj.CItemSlot == targetItemSlotObj.CItemSlot && dragingItemSlotObj.Index == targetItemSlotObj.Index) {
                    SEController.DropItem();
                    replaceFlag = false;
                    break;
                }
                ReplaceItems(dragingItemSlotObj, targetItemSlotObj);
                // The placement sound depends on the target slot kind. Other kinds play none.
                switch (targetItemSlotObj.CItemSlot) {
                    case Constants.CItemSlot.SELL:
                        SEController.PutItemSellList();
                        break;
                    case Constants.CItemSlot.PENDING:
                        SEController.PutItemPendingitem();
                        break;
                    case Constants.CItemSlot.EQUIPMENT:
                        SEController.PutItemEquipmentList();
                        break;
                }
                replaceFlag = true;
                break;
            }
            if (replaceFlag) {
                // After a move or swap, the dragged object is returned to LeanPool instead of
                // being reparented.
                LeanPool.Despawn(this.gameObject);
            } else {
                ResetItemPos();
            }
        }
        // This runs on every path that passed the RPIsRefining check, after any awaited refine.
        gameManager.RemoveGameStates(Constants.CGameState.DragingItem);
        itemManager.SetDraggingItem(null);
    }

    /// <summary>
    /// Reparents the object to its origin slot and stretches it to fill the slot with a uniform
    /// inset: 10 on each side inside a box, 20 otherwise.
    /// </summary>
    void ResetItemPos() {
        gameObject.transform.SetParent(dragingItemSlotObj.transform);
        if (dragingItemSlotObj.IsInBox) {
            gameObject.GetComponent<RectTransform>().SetStretchedRectOffset(10, 10, 10, 10);
            return;
        }
        gameObject.GetComponent<RectTransform>().SetStretchedRectOffset(20, 20, 20, 20);
    }

    /// <summary>
    /// Writes a move or swap into ItemManager for each pair of SELL, PENDING and EQUIPMENT. The
    /// code treats SELL as a list that grows and shrinks (AddItem, InsertItem, RemoveAtItem), and
    /// PENDING and EQUIPMENT as fixed slots emptied with null. Pairs of any other kinds change
    /// nothing.
    /// </summary>
    void ReplaceItems(ItemSlot dragingItemSlotObj, ItemSlot targetItemSlotObj) {
        var dragingItemIndex = dragingItemSlotObj.Index;
        var targetItemSlotIndex = targetItemSlotObj.Index;
        var dragingItemSlot = dragingItemSlotObj.CItemSlot;
        var targetItemSlot = targetItemSlotObj.CItemSlot;
        var dragingItemObj = dragingItemSlotObj.GetChildItemObj();
        // The target contents are read before any write, so each swap below uses the item that was
        // there before the drop.
        var (targetItem, targetItemObj) = GetItemData(targetItemSlot, targetItemSlotIndex);

        // SellItemList -> PendingItemList
        if (dragingItemSlot == Constants.CItemSlot.SELL && targetItemSlot == Constants.CItemSlot.PENDING
            || dragingItemSlot == Constants.CItemSlot.PENDING && targetItemSlot == Constants.CItemSlot.SELL) {
            switch (dragingItemSlot) {
                case Constants.CItemSlot.SELL:
                    if (targetItemObj == null) {
                        // With an empty target, the SELL entry is removed and later SELL items
                        // shift down one index. With an occupied target, the two items swap
                        // places.
                        itemManager.RemoveAtItem(Constants.CItemSlot.SELL, dragingItemIndex);
                    } else {
                        itemManager.ChangeItem(Constants.CItemSlot.SELL, targetItem, dragingItemIndex);
                    }
                    itemManager.ChangeItem(Constants.CItemSlot.PENDING, this.dragingItem, targetItemSlotIndex);
                    break;

                case Constants.CItemSlot.PENDING:
                    if (targetItemObj == null) {
                        // The origin PENDING slot is emptied. The target SELL item, if any, is not
                        // moved into it.
                        itemManager.ChangeItem(Constants.CItemSlot.PENDING, null, dragingItemIndex);
                        itemManager.AddItem(Constants.CItemSlot.SELL, this.dragingItem);
                    } else {
                        itemManager.ChangeItem(Constants.CItemSlot.PENDING, null, dragingItemIndex);
                        // The dragged item is inserted at the target index rather than swapped, so
                        // the target item is not written back to PENDING.
                        itemManager.InsertItem(Constants.CItemSlot.SELL, this.dragingItem, targetItemSlotIndex);
                    }
                    break;
            }
            // PendingItemList -> EquipmentItemList
        } else if (dragingItemSlot == Constants.CItemSlot.PENDING && targetItemSlot == Constants.CItemSlot.EQUIPMENT
            || dragingItemSlot == Constants.CItemSlot.EQUIPMENT && targetItemSlot == Constants.CItemSlot.PENDING) {
            switch (dragingItemSlot) {
                case Constants.CItemSlot.PENDING:
                    // An empty target leaves the origin slot null. An occupied target swaps the
                    // two items.
                    if (targetItemObj == null) {
                        itemManager.ChangeItem(Constants.CItemSlot.PENDING, null, dragingItemIndex);
                    } else {
                        itemManager.ChangeItem(Constants.CItemSlot.PENDING, targetItem, dragingItemIndex);
                    }
                    itemManager.ChangeItem(Constants.CItemSlot.EQUIPMENT, this.dragingItem, targetItemSlotIndex);
                    break;

                case Constants.CItemSlot.EQUIPMENT:
                    if (targetItemObj == null) {
                        itemManager.ChangeItem(Constants.CItemSlot.EQUIPMENT, null, dragingItemIndex);
                    } else {
                        itemManager.ChangeItem(Constants.CItemSlot.EQUIPMENT, targetItem, dragingItemIndex);
                    }
                    itemManager.ChangeItem(Constants.CItemSlot.PENDING, this.dragingItem, targetItemSlotIndex);
                    break;
            }
            // SellItemList -> EquipmentItemList
        } else if (dragingItemSlot == Constants.CItemSlot.EQUIPMENT && targetItemSlot == Constants.CItemSlot.SELL
            || dragingItemSlot == Constants.CItemSlot.SELL && targetItemSlot == Constants.CItemSlot.EQUIPMENT) {
            switch (dragingItemSlot) {
                case Constants.CItemSlot.SELL:
                    if (targetItemObj == null) {
                        // This behaves the same as the SELL-to-PENDING case: an empty target
                        // removes the SELL entry and shifts later ones.
                        itemManager.RemoveAtItem(Constants.CItemSlot.SELL, dragingItemIndex);
                    } else {
                        itemManager.ChangeItem(Constants.CItemSlot.SELL, targetItem, dragingItemIndex);
                    }
                    itemManager.ChangeItem(Constants.CItemSlot.EQUIPMENT, this.dragingItem, targetItemSlotIndex);
                    break;

                case Constants.CItemSlot.EQUIPMENT:
                    if (targetItemObj == null) {
                        itemManager.ChangeItem(Constants.CItemSlot.EQUIPMENT, null, dragingItemIndex);
                        itemManager.AddItem(Constants.CItemSlot.SELL, this.dragingItem);
                    } else {
                        itemManager.ChangeItem(Constants.CItemSlot.EQUIPMENT, null, dragingItemIndex);
                        itemManager.InsertItem(Constants.CItemSlot.SELL, this.dragingItem, targetItemSlotIndex);
                    }
                    break;
            }
            // SellItemList -> SellItemList
        } else if (dragingItemSlot == Constants.CItemSlot.SELL && targetItemSlot == Constants.CItemSlot.SELL) {
            if (targetItemObj == null) {
                // Example: with SELL [A,B,C] and A (index 0) dropped on an empty SELL slot,
                // AddItem gives [A,B,C,A] and RemoveAtItem(0) gives [B,C,A]. Appending first
                // leaves index 0 pointing at the original entry.
                itemManager.AddItem(Constants.CItemSlot.SELL, this.dragingItem);
                itemManager.RemoveAtItem(Constants.CItemSlot.SELL, dragingItemIndex);
            } else {
                // The target item was captured before these writes, so their order does not
                // matter.
                itemManager.ChangeItem(Constants.CItemSlot.SELL, this.dragingItem, targetItemSlotIndex);
                itemManager.ChangeItem(Constants.CItemSlot.SELL, targetItem, dragingItemIndex);
            }
            // PendingItemList -> PendingItemList
        } else if (dragingItemSlot == Constants.CItemSlot.PENDING && targetItemSlot == Constants.CItemSlot.PENDING) {
            if (targetItemObj == null) {
                itemManager.ChangeItem(Constants.CItemSlot.PENDING, null, dragingItemIndex);
            } else {
                itemManager.ChangeItem(Constants.CItemSlot.PENDING, targetItem, dragingItemIndex);
            }
            // Whether the target was empty or occupied, the dragged item ends in the target slot.
            // The origin slot ends either null or holding the old target item.
            itemManager.ChangeItem(Constants.CItemSlot.PENDING, this.dragingItem, targetItemSlotIndex);
            // EquipmentItemList -> EquipmentItemList
        } else if (dragingItemSlot == Constants.CItemSlot.EQUIPMENT && targetItemSlot == Constants.CItemSlot.EQUIPMENT) {
            if (targetItemObj == null) {
                itemManager.ChangeItem(Constants.CItemSlot.EQUIPMENT, null, dragingItemIndex);
            } else {
                itemManager.ChangeItem(Constants.CItemSlot.EQUIPMENT, targetItem, dragingItemIndex);
            }
            itemManager.ChangeItem(Constants.CItemSlot.EQUIPMENT, this.dragingItem, targetItemSlotIndex);
        }
    }

    /// <summary>
    /// Returns (true, result) only when a recipe exists for the dragged and target items and the
    /// target is not EQUIPMENT. In that case it plays the rarity effect, replaces both items with
    /// the result through ItemManager, and records the matching recipe row. Every false return
    /// happens before any state changes.
    /// </summary>
    async UniTask<(bool, Item)> RefineItems(ItemSlot dragingItemSlotObj, ItemSlot targetItemSlotObj) {
        var dragingItemIndex = dragingItemSlotObj.Index;
        var targetItemSlotIndex = targetItemSlotObj.Index;
        var dragingItemSlot = dragingItemSlotObj.CItemSlot;
        var targetItemSlot = targetItemSlotObj.CItemSlot;
        var dragingItemObj = dragingItemSlotObj.GetChildItemObj();
        var (targetItem, targetItemObj) = GetItemData(targetItemSlot, targetItemSlotIndex);
        Item alchemizedItem;
        // The game must be in the Refining state and the target slot must hold an item. Otherwise
        // the result is (false, null).
        if (gameManager.RPCGameStates.Contains(Constants.CGameState.Refining) && targetItem != null) {
            // AlchemyChecker returns null when the two ids have no recipe.
            if ((alchemizedItem = SingletonMonoBehaviour<AlchemyChecker>.Instance.GetRefineItem(dragingItem.id, targetItem.id)) == null) {
                return (false, null);
            }
        } else {
            return (false, null);
        }
        // EQUIPMENT targets are refused here, after the recipe lookup. Because of this,
        // PENDING-to-EQUIPMENT and SELL-to-EQUIPMENT never reach the writes below.
        if (targetItemSlot == Constants.CItemSlot.EQUIPMENT) {
            return (false, null);
        }
        // This is set before the await, so all drag handlers ignore input until OnEndDrag clears
        // it after a true return.
        gameManager.SetRPIsRefining(true);
        // The dragged object's image is hidden while the effect plays over the target slot.
        gameObject.GetComponent<Image>().enabled = false;

        var alchemiseEffect = GameObject.FindGameObjectWithTag(Constants.CGameObjectTag.AlchemiseEffect.ToString()).GetComponent<AlchemiseEffect>();

        // Any rarity not listed skips both the sound and the animation and goes straight to the
        // list writes.
        switch (alchemizedItem.cRarity) {
            case Constants.CRarity.S:
                SEController.AlchemiseRarityS();
                await alchemiseEffect.StartAnimationAsync(targetItemSlotObj.transform, Constants.CAlchemiseEffectAnimation.RarityS);
                break;
            case Constants.CRarity.A:
                SEController.AlchemiseRarityA();
                await alchemiseEffect.StartAnimationAsync(targetItemSlotObj.transform, Constants.CAlchemiseEffectAnimation.RarityA);
                break;
            case Constants.CRarity.B:
                SEController.AlchemiseRarityB();
                await alchemiseEffect.StartAnimationAsync(targetItemSlotObj.transform, Constants.CAlchemiseEffectAnimation.RarityB);
                break;
            case Constants.CRarity.C:
                SEController.AlchemiseRarityC();
                await alchemiseEffect.StartAnimationAsync(targetItemSlotObj.transform, Constants.CAlchemiseEffectAnimation.RarityC);
                break;
            case Constants.CRarity.D:
                SEController.AlchemiseRarityD();
                await alchemiseEffect.StartAnimationAsync(targetItemSlotObj.transform, Constants.CAlchemiseEffectAnimation.RarityD);
                break;
        }

        // SellItemList -> PendingItemList
        if (dragingItemSlot == Constants.CItemSlot.SELL && targetItemSlot == Constants.CItemSlot.PENDING
            || dragingItemSlot == Constants.CItemSlot.PENDING && targetItemSlot == Constants.CItemSlot.SELL) {
            switch (dragingItemSlot) {
                case Constants.CItemSlot.SELL:
                    // The SELL entry is removed, shifting later SELL items. The result replaces
                    // the PENDING target.
                    itemManager.RemoveAtItem(Constants.CItemSlot.SELL, dragingItemIndex);
                    itemManager.ChangeItem(Constants.CItemSlot.PENDING, alchemizedItem, targetItemSlotIndex);
                    break;

                case Constants.CItemSlot.PENDING:
                    itemManager.ChangeItem(Constants.CItemSlot.PENDING, null, dragingItemIndex);
                    // The result replaces the target SELL entry in place, so the SELL list keeps
                    // its length.
                    itemManager.ChangeItem(Constants.CItemSlot.SELL, alchemizedItem, targetItemSlotIndex);
                    break;
            }
            // PendingItemList -> EquipmentItemList
        } else if (dragingItemSlot == Constants.CItemSlot.EQUIPMENT && targetItemSlot == Constants.CItemSlot.PENDING) {
            switch (dragingItemSlot) {
                case Constants.CItemSlot.PENDING:
                    itemManager.ChangeItem(Constants.CItemSlot.PENDING, null, dragingItemIndex);
                    itemManager.ChangeItem(Constants.CItemSlot.EQUIPMENT, alchemizedItem, targetItemSlotIndex);
                    break;

                case Constants.CItemSlot.EQUIPMENT:
                    // The EQUIPMENT origin slot is emptied and the result takes the PENDING
                    // target's place.
                    itemManager.ChangeItem(Constants.CItemSlot.EQUIPMENT, null, dragingItemIndex);
                    itemManager.ChangeItem(Constants.CItemSlot.PENDING, alchemizedItem, targetItemSlotIndex);
                    break;
            }
            // SellItemList -> EquipmentItemList
        } else if (dragingItemSlot == Constants.CItemSlot.EQUIPMENT && targetItemSlot == Constants.CItemSlot.SELL) {
            switch (dragingItemSlot) {
                case Constants.CItemSlot.SELL:
                    itemManager.ChangeItem(Constants.CItemSlot.EQUIPMENT, alchemizedItem, targetItemSlotIndex);
                    itemManager.RemoveAtItem(Constants.CItemSlot.SELL, dragingItemIndex);
                    break;

                case Constants.CItemSlot.EQUIPMENT:
                    // The EQUIPMENT origin slot is emptied and the result replaces the SELL target
                    // entry in place.
                    itemManager.ChangeItem(Constants.CItemSlot.EQUIPMENT, null, dragingItemIndex);
                    itemManager.ChangeItem(Constants.CItemSlot.SELL, alchemizedItem, targetItemSlotIndex);
                    break;
            }
            // SellItemList -> SellItemList
        } else if (dragingItemSlot == Constants.CItemSlot.SELL && targetItemSlot == Constants.CItemSlot.SELL) {
            // The order matters. With SELL [A,B,C] and A (0) dropped on C (2), ChangeItem gives
            // [A,B,R], then RemoveAtItem(0) gives [B,R]. Removing first would give [B,C], and
            // index 2 would then be past the end.
            itemManager.ChangeItem(Constants.CItemSlot.SELL, alchemizedItem, targetItemSlotIndex);
            itemManager.RemoveAtItem(Constants.CItemSlot.SELL, dragingItemIndex);
            // PendingItemList -> PendingItemList
        } else if (dragingItemSlot == Constants.CItemSlot.PENDING && targetItemSlot == Constants.CItemSlot.PENDING) {
            itemManager.ChangeItem(Constants.CItemSlot.PENDING, null, dragingItemIndex);
            itemManager.ChangeItem(Constants.CItemSlot.PENDING, alchemizedItem, targetItemSlotIndex);
        }

        // The CSV recipe rows are searched for the pair in either order, since a row may list the
        // two ids as a/b or b/a.
        var pattern = LoadCSVUtils.LoadAlchemyList().
        FirstOrDefault(alchemyItem => {
            return (alchemyItem.aItemId == dragingItem.id && alchemyItem.bItemId == targetItem.id) || (alchemyItem.aItemId == targetItem.id && alchemyItem.bItemId == dragingItem.id);
        });
        // If no row matches, FirstOrDefault yields the default value, and that is passed on
        // unchanged.
        refinedPatternsManager.SetRPRefinedPatterns(pattern);
        return (true, alchemizedItem);
    }

    /// <summary>
    /// アイテム取得
    /// </summary>
    (Item, ItemObj) GetItemData(Constants.CItemSlot targetItemSlot, int targetItemSlotIndex) {
        // Builds the slot transforms of one kind in a single flat order, so that
        // targetItemSlotIndex, which callers take from ItemSlot.Index, can select one of them.
        List<Transform> itemSlotList = new();
        ItemObj itemObj = null;
        Item item = null;

        // SellItemList
        if (targetItemSlot == Constants.CItemSlot.SELL) {
            // Bags are ordered by Id and their ItemSlot-tagged children are appended one bag after
            // another. For example, with two bags of four slots each, index 5 is the second bag's
            // slot 1.
            foreach (var bag in GameObject.FindGameObjectsWithTag(Constants.CGameObjectTag.SellItemList.ToString()).ToList().Select(a => {
                return a.GetComponent<SellItemList>();
            }).OrderBy(a => a.Id).ToList()) {
                foreach (var (itemSlotObj, index) in TransformExtension.EnumChildren(bag.transform).
                    Where(a => a.tag == Constants.CGameObjectTag.ItemSlot.ToString()).
                    Select(a => a.GetComponent<ItemSlot>()).ToList().Select((x, i) => (x, i))) {
                    itemSlotList.Add(itemSlotObj.gameObject.transform);
                }
            }
            // PendingItemList
        } else if (targetItemSlot == Constants.CItemSlot.PENDING) {
            foreach (var bag in GameObject.FindGameObjectsWithTag(Constants.CGameObjectTag.PendingItemList.ToString()).ToList().Select(a => {
                return a.GetComponent<PendingItemList>();
            }).OrderBy(a => a.Id).ToList()) {
                foreach (var (itemSlotObj, index) in TransformExtension.EnumChildren(bag.transform).
                    Where(a => a.tag == Constants.CGameObjectTag.ItemSlot.ToString()).
                    Select(a => a.GetComponent<ItemSlot>()).ToList().Select((x, i) => (x, i))) {
                    itemSlotList.Add(itemSlotObj.gameObject.transform);
                }
            }
            // EquimentItemList
        } else if (targetItemSlot == Constants.CItemSlot.EQUIPMENT) {
            // EQUIPMENT slots come from a single tagged object's ItemSlot-tagged children.
            itemSlotList = GameObject.FindGameObjectWithTag(Constants.CGameObjectTag.EquipmentItemList.ToString()).transform.EnumChildren().
                Where(a => a.CompareTag(Constants.CGameObjectTag.ItemSlot.ToString())).ToList();
        } else {
            // Any other slot kind yields (null, null).
            return (item, itemObj);
        }

        if (itemSlotList != null) {
            // targetItemSlotIndex must be less than the number of slots collected. The slot's
            // first Item-tagged child, if there is one, is the item shown in it.
            var itemTransform = itemSlotList[targetItemSlotIndex].EnumChildren().Where(a => { return a.tag == Constants.CGameObjectTag.Item.ToString(); }).FirstOrDefault();
            if (itemTransform != null) {
                itemObj = itemTransform.GetComponent<ItemObj>();
                item = itemObj.item;
            }
        }
        // An empty slot returns (null, null). RefineItems then refuses, and ReplaceItems treats
        // the move as a move into an empty slot.
        return (item, itemObj);
    }
}
