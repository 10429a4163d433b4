/*
 * Snapshot of one save slot: three item lists, capital, save time text, player level, hp and
 * experience, released and cleared dungeon ids, known alchemy recipes and shop and story flags. It
 * is marked serializable, and ToString prints it as indented JSON.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// セーブデータ。
/// </summary>
[System.Serializable]
public class SaveData
{
    public int Id;
    public List<Item> SellItems;
    /// <summary>
    /// All three item lists hold whole Item objects, not ids.
    /// </summary>
    public List<Item> PendingItems; //持ち物のID
    public List<Item> EquipmentItems; //装備のID
    public int Capital; //資金
    /// <summary>
    /// A plain string, so its format is whatever the caller writes.
    /// </summary>
    public string DateTime; //セーブ日時
    /// <summary>
    /// Only these three player values are stored; attack, defense and speed are not saved here.
    /// </summary>
    public int Level, Hp, Exp; //ステータス情報
    public List<int> ReleasedDungeonIds, ClearedDungeonIds;
    public List<Alchemy> Alchemies;
    public bool IsOpeningShop; //お店営業中かどうか
    public bool HasGameCleard;//ゲームクリア済みかどうか
    public bool HasReadAddedFirstStory; //追加ストーリーを戻ったかどうか

    /// <summary>
    /// Stores the list references it receives without copying them, so later changes to those lists
    /// show up in this object. The last two flags are optional and default to false.
    /// </summary>
    public SaveData(int id, List<Item> sellItems,
    List<Item> pendingItems, List<Item> equipmentItems, int capital, string dateTime,
int level, int hp, int exp, List<int> releasedDungeonIds, List<int> clreardDungeonIds,
List<Alchemy> alchemies, bool isOpeningShop, bool hasGameCleard = false,
bool hasReadAddedFirstStory = false)
    {
        this.Id = id;
        this.SellItems = sellItems;
        this.PendingItems = pendingItems;
        this.EquipmentItems = equipmentItems;
        this.Capital = capital;
        this.DateTime = dateTime;
        this.Level = level;
        this.Hp = hp;
        this.Exp = exp;
        this.ReleasedDungeonIds = releasedDungeonIds;
        this.ClearedDungeonIds = clreardDungeonIds;
        this.Alchemies = alchemies;
        this.IsOpeningShop = isOpeningShop;
        this.HasGameCleard = hasGameCleard;
        this.HasReadAddedFirstStory = hasReadAddedFirstStory;
    }

    public override string ToString()
    {
        return JsonUtility.ToJson(this, true);
    }
}
