/*
 * Mirrors ItemManager.RPSellItemList into pooled item objects placed in ItemSlots. Start collects
 * the slot children tagged ItemSlot from each SellItemList, in list order, and gives them one
 * running index. Slots from index 13 on are flagged as box slots. A full rebuild runs once at once
 * and again after replace or count changes in the list. Each rebuild despawns every child item,
 * spawns one object per non-null entry that has a slot, and updates the count of items in the box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using UniRx;
using UnityEngine;
using Constants;
public class SellItemListController : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI Text_BoxItemCount;
    [SerializeField] private List<SellItemList> sellItemListObjs;

    private List<ItemSlot> itemSlots = new List<ItemSlot>();
    private ItemManager itemManager;
    private int limitItemCount;
    /// <summary>
    /// Slots 0–12 are ordinary sell slots, and slots from 13 on belong to the box.
    /// </summary>
    const int startSellItemBoxIndex = 13;
    void Awake()
    {
        // Raises DOTween's capacity to 800 tweens and 200 sequences.
        DOTween.SetTweensCapacity(800, 200);
    }

    void Start()
    {
        Text_BoxItemCount.text = "0";



        itemManager = GameObject.FindGameObjectWithTag(CGameObjectTag.ItemManager.ToString()).GetComponent<ItemManager>();

        foreach (var sellItemList in sellItemListObjs)
        {
            // Slot order comes from each list's child order, so list entry i always maps to the
            // i-th slot collected across all lists.
            var itemSlotsInChild = sellItemList.transform.EnumChildren()
                 .Where(a => a.tag == Constants.CGameObjectTag.ItemSlot.ToString())
                 .Select(a => a.GetComponent<ItemSlot>())
                .ToList()
                .Select((x, i) => (x, i));

            foreach (var (itemSlot, index) in itemSlotsInChild)
            {
                itemSlot.SetItemSlots(Constants.CItemSlot.SELL);
                itemSlots.Add(itemSlot);
            }
        }

        foreach (var (itemSlot, index) in itemSlots.Select((x, i) => (x, i)))
        {
            if (index >= startSellItemBoxIndex)
            {
                itemSlot.SetIsInBox(true);
            }
            else
            {
                itemSlot.SetIsInBox(false);
            }

            itemSlot.SetIndex(index);

            // After the loop this holds the last slot index; for example, 20 slots give 19. It
            // stays 0 when there are no slots.
            limitItemCount = index;
        }

        // The 50 ms delay plus ThrottleFirst turns a burst of changes into one rebuild, which
        // reads the whole list at that moment. Replace and count changes have separate
        // subscriptions, so each of them can trigger its own rebuild.
        itemManager.RPSellItemList
            .ObserveReplace()
            .Delay(TimeSpan.FromMilliseconds(50))
            .ThrottleFirst(TimeSpan.FromMilliseconds(50))
            .Subscribe(_ =>
        {
            DespawnAllItemObj();
            SpawnAllItemObj();
            SetBoxItemCount();
        }).AddTo(gameObject);

        itemManager.RPSellItemList
        .ObserveCountChanged()
        .Delay(TimeSpan.FromMilliseconds(50))
        .ThrottleFirst(TimeSpan.FromMilliseconds(50))
        .Subscribe(_ =>
        {
            DespawnAllItemObj();
            SpawnAllItemObj();
            SetBoxItemCount();
        }).AddTo(gameObject);

        DespawnAllItemObj();
        SpawnAllItemObj();
        SetBoxItemCount();
    }

    void DespawnAllItemObj()
    {
        foreach (var (itemSlot, index) in itemSlots.Select((x, i) => (x, i)))
        {
            // Every slot is emptied before spawning, so the rebuild is a full refresh rather than
            // a diff.
            itemSlots[index].GetChildItemObjs().ForEach(a => Lean.Pool.LeanPool.Despawn(a));
        }
    }

    void SpawnAllItemObj()
    {
        foreach (var (item, index) in itemManager.RPSellItemList.Select((x, i) => (x, i)))
        {
            // The limit check keeps the index inside itemSlots; for example, with 20 slots, entry
            // 20 and beyond are not shown.
            if (item != null && limitItemCount >= index)
            {
                var itemSprite = GetSprite(item.fileName);
                if (index >= startSellItemBoxIndex)
                {
                    // Box slots pass 10 for each of the four values, and ordinary slots pass 20.
                    itemSlots[index].SpawnChildItem(item, itemSprite, 10, 10, 10, 10);
                }
                else
                {
                    itemSlots[index].SpawnChildItem(item, itemSprite, 20, 20, 20, 20);
                }
            }
        }


    }

    void SetBoxItemCount()
    {
        var boxItemCount = 0;
        foreach (var (item, index) in itemManager.RPSellItemList.Select((x, i) => (x, i)))
        {
            // For example, non-null entries at indices 2, 13 and 15 give "2", because only box
            // indices are counted.
            if (item != null && limitItemCount >= index && index >= startSellItemBoxIndex)
            {
                boxItemCount++;
            }
        }

        Text_BoxItemCount.text = boxItemCount.ToString();
    }

    Sprite GetSprite(string key)
    {
        return LoadSpriteUtils.GetItemSprite(key);
    }
}
