/*
 * Sorting layer names, implicitly numbered 0 to 5 in declaration order.
 */
namespace Constants
{
    public enum CSortingLayer
    {
        BedRoomInterior,
        BedRoomEntrance,
        StoreInterior,
        StoreEntrance,
        Road,
        house
    }
}
