/*
 * Holds the full record of one item: id, rarity, asset file name, display name, sale price, four
 * stats, attribute, equipment slot, available count, description and type. It is printable as
 * indented JSON. SaveData keeps whole Item objects in its lists, while Alchemy refers to items
 * only by id.
 */
using UnityEngine;

/// <summary>
/// アイテムの全情報。
/// </summary>
[System.Serializable]
public class Item
{
    public int id;
    public Constants.CRarity cRarity;
    public string fileName;
    public string ItemName;
    public int salePrice;

    /// <summary>
    /// The same four stats, in the same order, as in Monster and BaseStatus.
    /// </summary>
    public int hp, attack, defense, speed;

    public Constants.CAttribute cAttribute;
    public Constants.CEquipmentLocation cEquipmentLocation;
    /// <summary>
    /// Only stored here; no code in this class changes the count.
    /// </summary>
    public int availableCount;

    public string Description;
	public Constants.CTypeName TypeName;

    /// <summary>
    /// TypeName is the only optional argument and is NotSet when omitted.
    /// </summary>
    public Item(int id, Constants.CRarity cRarity, string fileName, string itemName, int salePrice, int hp, int attack, int defense, int speed, Constants.CAttribute cAttribute, Constants.CEquipmentLocation cEquipmentLocation, int availableCount, string description, Constants.CTypeName typeName = Constants.CTypeName.NotSet)
    {
        this.id = id;
        this.cRarity = cRarity;
        this.fileName = fileName;
        this.ItemName = itemName;
        this.salePrice = salePrice;
        this.hp = hp;
        this.attack = attack;
        this.defense = defense;
        this.speed = speed;
        this.cAttribute = cAttribute;
        this.cEquipmentLocation = cEquipmentLocation;
        this.availableCount = availableCount;
        this.Description = description;
		this.TypeName = typeName;
    }

    public override string ToString()
    {
        return JsonUtility.ToJson(this, true);
    }
}
