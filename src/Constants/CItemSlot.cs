/*
 * Three slot kinds numbered implicitly: SELL 0, PENDING 1, EQUIPMENT 2.
 */
namespace Constants
{
    public enum CItemSlot
    {
        SELL,
        PENDING,
        EQUIPMENT
    }
}
