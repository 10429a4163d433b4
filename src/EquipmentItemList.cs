/*
 * Shows the equipped items in child slots and totals their stats. Start gives each child ItemSlot
 * its index, the equipment slot kind and a body location, then draws the items from ItemManager's
 * equipment list. Whenever an element of that list is replaced, the slots are cleared and redrawn
 * and the totals recomputed, 50 ms later. The totals go into static reactive properties, so every
 * instance shares them and they can be read without a reference to this component.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using Lean.Pool;
using UniRx;

public class EquipmentItemList : MonoBehaviour
{
    /// <summary>
    /// Because these are static, the last instance to update overwrites the values for all readers.
    /// </summary>
    public static ReactiveProperty<int> rpHP = new ReactiveProperty<int>(0);
    public static ReactiveProperty<int> rpAttack = new ReactiveProperty<int>(0);
    public static ReactiveProperty<int> rpDefense = new ReactiveProperty<int>(0);
    public static ReactiveProperty<int> rpSpeed = new ReactiveProperty<int>(0);

    private ItemManager itemManager;
    private List<ItemSlot> itemSlots;
    private int limitItemCount;

    void Start()
    {
        itemManager = GameObject.FindGameObjectWithTag(Constants.CGameObjectTag.ItemManager.ToString()).GetComponent<ItemManager>();

        //子に在籍しているItemSlotを初期設定
        itemSlots = transform.EnumChildren()
            .Where(a => a.tag == Constants.CGameObjectTag.ItemSlot.ToString())
            .Select(a => a.GetComponent<ItemSlot>())
            .ToList();

        itemSlots
            .Select((x, i) => (x, i))
            .ToList()
            .ForEach(v => {
                v.x.SetIndex(v.i);
                v.x.SetItemSlots(Constants.CItemSlot.EQUIPMENT);
                // Index 0 is head, 1 and 2 are arm, 3 is torso and 4 is other; slots past index 4
                // keep the default location.
                if (v.i == 0)
                {
                    v.x.SetEquipmentLocation(Constants.CEquipmentLocation.HEAD);
                }
                else if (v.i == 1 || v.i == 2)
                {
                    v.x.SetEquipmentLocation(Constants.CEquipmentLocation.ARM);
                }
                else if (v.i == 3)
                {
                    v.x.SetEquipmentLocation(Constants.CEquipmentLocation.TORSO);
                }
                else if (v.i == 4)
                {
                    v.x.SetEquipmentLocation(Constants.CEquipmentLocation.OTHER);
                }

                // Ends as the last slot index; for example, 5 slots give 4, and with no slots it
                // stays 0.
                limitItemCount = v.i;
            });

        //装着品リストのアップデートを購読
        itemManager.RPEquipmentItemList
            .ObserveReplace()
            .Delay(System.TimeSpan.FromMilliseconds(50))
            .Subscribe(item => {
                DespawnAllItemObj();
                SpawnAllItemObj();
                UpdateEquipmentStatus();
            })
            .AddTo(gameObject);

        //子に生成されているItemObjを除去する
        DespawnAllItemObj();

        //子にItemObjを生成する
        SpawnAllItemObj();

        //ステータス類更新
        UpdateEquipmentStatus();
    }

    /// <summary>
    /// 子に生成されているアイテムオブジェクトをすべて除去する
    /// </summary>
    private void DespawnAllItemObj()
    {
        itemSlots
            .Select((x, i) => (x, i))
            .ToList()
            .ForEach(v => {
                itemSlots[v.i].GetChildItemObjs().ForEach(a => {
                    // Each child icon goes back to the pool before the slot's Item is cleared, so
                    // a redraw does not stack icons.
                    LeanPool.Despawn(a);
                });
                itemSlots[v.i].DespawnChildItem();
            });
    }

    /// <summary>
    /// 装着アイテムを生成+セット
    /// </summary>
    private void SpawnAllItemObj()
    {
        itemManager.RPEquipmentItemList
            .Select((x, i) => (x, i))
            .ToList()
            .ForEach(v => {
                // Entries past the last slot index have no slot and are skipped; null entries mean
                // an empty slot.
                if (v.x != null && limitItemCount >= v.i)
                {
                    Sprite sprite = GetSprite(v.x.fileName);

                    itemSlots[v.i].SpawnChildItem(v.x, sprite);
                }
            });
    }

    /// <summary>
    /// スプライト用画像取得
    /// </summary>
    /// <param name="key">画像パス</param>
    /// <returns>画像</returns>
    private Sprite GetSprite(string key)
    {
        return LoadSpriteUtils.GetItemSprite(key);
    }

    /// <summary>
    /// ステータス類更新
    /// </summary>
    private void UpdateEquipmentStatus()
    {
        //装着している装備品のステータスを足す
        int newHP = 0;
        int newAttack = 0;
        int newDefense = 0;
        int newSpeed = 0;
        // Null entries add nothing; for example, items with hp 10 and 5 give an HP total of 15.
        itemManager.RPEquipmentItemList.ToList().ForEach(a => {
            if (a != null)
            {
                newHP += a.hp;
                newAttack += a.attack;
                newDefense += a.defense;
                newSpeed += a.speed;
            }
        });

        //HPを反映
        SetHP(newHP);

        //攻撃力を反映
        SetAttack(newAttack);

        //守備力を反映
        SetDefense(newDefense);

        //素早さを反映
        SetSpeed(newSpeed);
    }

    /// <summary>
    /// HPセッター
    /// </summary>
    /// <param name="hp">HP</param>
    public void SetHP(int hp)
    {
        rpHP.Value = hp;
    }

    /// <summary>
    /// 攻撃力セッター
    /// </summary>
    /// <param name="attack">攻撃力</param>
    public void SetAttack(int attack)
    {
        rpAttack.Value = attack;
    }

    /// <summary>
    /// 守備力セッター
    /// </summary>
    /// <param name="defense">守備力</param>
    public void SetDefense(int defense)
    {
        rpDefense.Value = defense;
    }

    /// <summary>
    /// 素早さセッター
    /// </summary>
    /// <param name="speed">素早さ</param>
    public void SetSpeed(int speed)
    {
        rpSpeed.Value = speed;
    }
}
