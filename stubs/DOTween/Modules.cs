// Stand-in for DOTween's modules: SpriteRenderer and UI (CanvasGroup, Image, RectTransform) tweens and AsyncWaitForCompletion.
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleSprite
    {
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return TweenFactory.Float(target, () => target.color.a, a =>
            {
                Color c = target.color;
                target.color = new Color(c.r, c.g, c.b, a);
            }, endValue, duration);
        }
    }

    public static class DOTweenModuleUI
    {
        /// <summary>
        /// The snapping argument is ignored in this stub, unlike DOTween, which rounds the value to
        /// whole numbers when it is true.
        /// </summary>
        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return TweenFactory.Float(target, () => target.anchoredPosition.y, y =>
            {
                target.anchoredPosition = new Vector2(target.anchoredPosition.x, y);
            }, endValue, duration);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return TweenFactory.ColorTo(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return TweenFactory.Float(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        }
    }

    public static class DOTweenModuleUnityVersion
    {
        /// <summary>Ends when the tween completes or is killed; the await resumes on the loop.</summary>
        public static Task AsyncWaitForCompletion(this Tween t)
        {
            return t.WaitForCompletion();
        }
    }
}
