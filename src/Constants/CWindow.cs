/*
 * Two enums that choose a window size and a window mode, each starting at 0.
 */
namespace Constants
{
    public enum CWindowSize
    {
        Size_1280_720,
        Size_1366_768,
        Size_1600_900,
        Size_1920_1080,
    }
    public enum CWindowMode
    {
        FULL,
        WINDOW,
    }
}
