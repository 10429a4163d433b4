/*
 * Applies window settings: FULL mode means full screen, any other mode windowed, at the pixel size
 * WindowSize derives from cWindowSize.
 */
using UnityEngine;

public static class WindowUtils
{
    public static void SetResolution(Constants.CWindowMode cWindowMode, Constants.CWindowSize cWindowSize)
    {
        bool isFullScreen = cWindowMode == Constants.CWindowMode.FULL;
        WindowSize windowSize = new WindowSize(cWindowSize);
        Screen.SetResolution(windowSize.width, windowSize.height, isFullScreen);

    }
}
