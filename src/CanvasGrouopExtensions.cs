/*
 * Tweens a CanvasGroup's alpha to 0 or 1 over a duration and returns the tween, so callers can
 * chain or await it.
 */
using DG.Tweening;
using UnityEngine;

public static class CanvasGrouopExtensions
{
    public static Tweener FadeOut(this CanvasGroup canvasGroup, float duration)
    {
        // SetLink kills the tween when the GameObject is destroyed.
        return canvasGroup.DOFade(0f, duration).SetLink(canvasGroup.gameObject);
    }

    public static Tweener FadeIn(this CanvasGroup canvasGroup, float duration)
    {
        return canvasGroup.DOFade(1f, duration).SetLink(canvasGroup.gameObject);
    }
}
