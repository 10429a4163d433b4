/*
 * Two speed settings; NORMAL is 0 and therefore the enum's default value.
 */
namespace Constants
{
    public enum CGameSpeed
    {
        NORMAL,
        HIGH,
    }
}
