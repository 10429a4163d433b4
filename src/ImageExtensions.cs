/*
 * Tweens an Image's color over a duration and ties the tween's life to the Image's GameObject.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static class ImageExtensions
{
    public static Tweener FadeColor(this Image image, Color color, float duration)
    {
        return image.DOColor(color, duration).SetLink(image.gameObject);
    }
}
