/*
 * Animations for the main character, implicitly numbered 0 to 9, with walk and idle for four
 * facings first.
 */
namespace Constants
{
    public enum CMainCharaAnimation
    {
        WalkBottomLeft,
        WalkBottomRight,
        WalkTopLeft,
        WalkTopRight,
        IdleBottomLeft,
        IdleBottomRight,
        IdleTopLeft,
        IdleTopRight,
        ReceiveDamage,
        Sleep
    }
}
