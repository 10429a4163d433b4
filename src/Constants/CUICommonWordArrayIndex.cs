/*
 * Positions of UI word fields, from Id 0 through WordChs 4, in declaration order.
 */
namespace Constants
{
    public enum CUICommonWordArrayIndex
    {
        Id,
        Key,
        WordJa,
        WordEn,
        WordChs,
    }
}
