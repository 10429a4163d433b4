/*
 * Finds the result of combining two items. On first use it loads the item and recipe tables from
 * CSV, then finds a recipe that matches the pair in either order. It returns a new Item copied
 * field by field from the table entry, or null when no recipe matches.
 */
using System.Collections.Generic;
using System.Linq;

public class AlchemyChecker : SingletonMonoBehaviour<AlchemyChecker>
{
    protected override bool dontDestroyOnLoad => true;

    private List<Item> itemList = new List<Item>();
    private List<Alchemy> alchemyList = new List<Alchemy>();

    // 指定したリストからItem型の引数に一致するIDを持つオブジェクトを検索するメソッド
    public Item GetRefineItem(int aItemId, int bItemId)
    {
        // The tables are reloaded whenever both lists are empty; the singleton persists across
        // scenes, so loaded data is kept between them.
        if (itemList.Count == 0 && alchemyList.Count == 0)
        {
            itemList = LoadCSVUtils.LoadItemList();
            alchemyList = LoadCSVUtils.LoadAlchemyList();
        }

        // aItemId、bItemIdに使用し、alchemizedItemIdを求める
        Alchemy? matchedObject = alchemyList.FirstOrDefault(alchemyItem => (alchemyItem.aItemId == aItemId && alchemyItem.bItemId == bItemId) || (alchemyItem.aItemId == bItemId && alchemyItem.bItemId == aItemId));

        if (matchedObject != null)
        {
            Item alchemizeItem = itemList.FirstOrDefault(a => a.id == matchedObject.alchemizedItemId);

            // The caller gets its own object rather than the instance held in itemList.
            Item newItem = new Item(
                alchemizeItem.id, 
                alchemizeItem.cRarity, 
                alchemizeItem.fileName, 
                alchemizeItem.ItemName,
                alchemizeItem.salePrice, 
                alchemizeItem.hp, 
                alchemizeItem.attack, 
                alchemizeItem.defense, 
                alchemizeItem.speed, 
                alchemizeItem.cAttribute, 
                alchemizeItem.cEquipmentLocation, 
                alchemizeItem.availableCount, 
                alchemizeItem.Description, 
                alchemizeItem.TypeName
            );

            return newItem;
        }
        return null;
    }
}
