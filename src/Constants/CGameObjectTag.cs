/*
 * Tag names for game objects, numbered explicitly from 0 to 18 with no gaps.
 */
namespace Constants
{
    public enum CGameObjectTag
    {
        /// <summary>
        /// The explicit numbers keep each member's integer the same even if members are reordered
        /// in source.
        /// </summary>
        ItemSlot = 0,
        Item = 1,
        DragingItemTemp = 2,
        ItemManager = 3,
        ItemDescription = 4,
        Loading = 5,
        SaveDataLoadingManager = 6,
        GameManager = 7,
        SellItemList = 8,
        PendingItemList = 9,
        EquipmentItemList = 10,
        AssetBundleManager = 11,
        DungeonNameButton = 12,
        CustomerManager = 13,
        CapitalManager = 14,
        GameCanvas = 15,
        AlchemiseEffect = 16,
        RefinedPatternsManager = 17,
        MainCharaStatusManager = 18,
    }
}
