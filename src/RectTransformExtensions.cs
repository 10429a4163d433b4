/*
 * Sets insets from each anchor edge; for example left 10, top 20, right 30, bottom 40 gives
 * offsetMin (10, 40) and offsetMax (-30, -20).
 */
using UnityEngine;

public static class RectTransformExtensions
{
    public static void SetStretchedRectOffset(this RectTransform rectT, float left, float top, float right,
        float bottom)
    {
        rectT.offsetMin = new Vector2(left, bottom);
        rectT.offsetMax = new Vector2(-right, -top);
    }
}
