/*
 * Positions of item fields, explicitly numbered 0 to 17, so casting a member to int gives its
 * index; for example SALE_PRICE gives 6 and DESCRIPTION_CHS gives 17.
 */
namespace Constants
{
    public enum CItemArrayIndex
    {
        ID = 0,
        RARITY = 1,
        FILE_NAME = 2,
        ITEM_NAME_JA = 3,
        ITEM_NAME_EN = 4,
        ITEM_NAME_CHS = 5,
        SALE_PRICE = 6,
        HP = 7,
        ATTACK = 8,
        DEFENSE = 9,
        SPEED = 10,
        ATTRIBUTE = 11,
        EQUIPMENT_LOCATION = 12,
        AVAILABLE_COUNT = 13,
        TypeName = 14,
        DESCRIPTION_JA = 15,
        DESCRIPTION_EN = 16,
        DESCRIPTION_CHS = 17
    }
}
