/*
 * Animations for the sister character, numbered 0 to 9, with the eight walk and idle facings
 * first.
 */
namespace Constants
{
    public enum CSisterAnimation
    {
        WalkBottomLeft,
        WalkBottomRight,
        WalkTopLeft,
        WalkTopRight,
        IdleBottomLeft,
        IdleBottomRight,
        IdleTopLeft,
        IdleTopRight,
        ToBow,
        GiveItem,
    }
}
