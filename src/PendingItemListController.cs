/*
 * Shows the item manager's pending item list in a fixed set of item slots and counts how many of
 * them sit in the box part. Start gathers the ItemSlot children tagged ItemSlot from each
 * configured list object in order, numbers them, and marks slots from index 6 on as being in the
 * box. Once at start, and whenever an entry of the pending list is replaced, all slot contents are
 * despawned and rebuilt from the list, and the box count text is refreshed. Slot index and list
 * index are the same, so list entry i is drawn in slot i.
 */
using UnityEngine;
using System.Linq;
using Constants;
using Lean.Pool;
using TMPro;
using UniRx;
using System;
using System.Collections.Generic;

public class PendingItemListController : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI Text_BoxItemCount;
    [SerializeField] private List<PendingItemList> pendingItemListObjs;

    private ItemManager itemManager;
    /// <summary>
    /// Ends up as the highest slot index; list entries beyond it are neither drawn nor counted.
    /// </summary>
    private int limitItemCount;
    private List<ItemSlot> itemSlots = new List<ItemSlot>();

    /// <summary>
    /// Slots at this index and above belong to the box, so the regular slots are indices 0 to 5.
    /// </summary>
    private const int startPendingItemBoxIndex = 6;
    // Start is called before the first frame update
    void Start()
    {
        Text_BoxItemCount.text = "0";

        itemManager = GameObject.FindGameObjectWithTag(CGameObjectTag.ItemManager.ToString()).GetComponent<ItemManager>();

        foreach(var pendingItemListObj in pendingItemListObjs)
        {
            // Children are gathered in transform order across the list objects, and that order
            // fixes each slot's index.
            foreach (var (itemSlot, j) in pendingItemListObj.transform.EnumChildren().Where(a => a.tag == CGameObjectTag.ItemSlot.ToString())
                                                                    .Select(a => a.GetComponent<ItemSlot>()).ToList().Select((x, i) => (x, i)))
            {
                itemSlot.SetItemSlots(CItemSlot.PENDING);

                itemSlots.Add(itemSlot);

            }
        }

        foreach(var (itemSlot, index) in itemSlots.Select((x, i) => (x, i)))
        {
            if(index >= startPendingItemBoxIndex)
            {
                itemSlot.SetIsInBox(true);
            }
            else
            {
                itemSlot.SetIsInBox(false);
            }

            itemSlot.SetIndex(index);

            // 錬金釜にドラッグ&ドロップできる上限値を作る用に取得しておく
            limitItemCount = index;
        }

        // Only replacements are observed, and each one rebuilds every slot rather than just the
        // changed entry. The rebuild after this subscription fills the slots before any
        // replacement arrives.
        itemManager.RPPendingItemList.ObserveReplace()
            .Delay(TimeSpan.FromMilliseconds(50)) // タイミングによってアイテムが表示されないバグがあるのでちょっと遅延させる
            .Subscribe(
            item =>
            {
                DespawnAllItemObj();

                SpawnAllItemObj();

                SetBoxItemCount();
            }).AddTo(this.gameObject);

        DespawnAllItemObj();

        SpawnAllItemObj();

        SetBoxItemCount();
    }

    /// <summary>
    /// すべてのスロットのアイテムを破棄する
    /// </summary>
    private void DespawnAllItemObj()
    {
        foreach (var (itemSlot, index) in itemSlots.Select((x, i) => (x, i)))
        {
            // Pooled child objects go back to the pool before the slot clears its own record of
            // them.
            itemSlots[index].GetChildItemObjs().ForEach(a => LeanPool.Despawn(a));
            itemSlots[index].DespawnChildItem();
        }
    }

    private void SpawnAllItemObj()
    {
        foreach (var (pendingItem, index) in itemManager.RPPendingItemList.Select((x, i) => (x, i)))
        {
            if (pendingItem != null)
            {
                // Null entries leave their slot empty, and entries past the last slot index are
                // skipped.
                if (limitItemCount >= index)
                {
                    var sprite = GetSprite(pendingItem.fileName);
                    
                    // 持ち込み中アイテムリストが満杯のとき、拠点でお金を受け取れないスロットは小さくする
                    if(index >= startPendingItemBoxIndex)
                    {
                        // Box slots get the smaller size of 10, and regular slots get 20.
                        itemSlots[index].SpawnChildItem(pendingItem, sprite, 10, 10, 10, 10);
                    }
                    else
                    {
                        itemSlots[index].SpawnChildItem(pendingItem, sprite, 20, 20, 20, 20);
                    }                    
                }
            }
        }
    }

    private void SetBoxItemCount()
    {
        int boxItemCount = 0;

        foreach(var (item, index) in itemManager.RPPendingItemList.Select((x, i) => (x, i)))
        {
            if (item != null)
            {
                // Counts non-null entries from index 6 up to the last slot; entries at 2, 6 and 7
                // give a count of 2.
                if(limitItemCount >= index && index >= startPendingItemBoxIndex)
                {
                    boxItemCount += 1;
                }
            }
        }

        Text_BoxItemCount.text = boxItemCount.ToString();
    }

    // キーからアイテムのスプライトを取得する
    Sprite GetSprite(string key)
    {
        return LoadSpriteUtils.GetItemSprite(key);
    }
}
