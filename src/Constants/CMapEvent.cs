/*
 * Map event kinds; Money is 0 and therefore the default value.
 */
namespace Constants
{
    public enum CMapEvent
    {
        Money,
        Trash,
        Item,
    }
}
