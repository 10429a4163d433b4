/*
 * Rarity grades numbered by order, from S as 0 through D as 4.
 */
namespace Constants
{
    public enum CRarity
    {
        S,
        A,
        B,
        C,
        D
    }
}
