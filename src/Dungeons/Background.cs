/*
 * Drives the dungeon background: it shows, hides or swaps the sprite, fades it through the
 * Transition component on the same object, and slides it left while the hero walks. Awake must run
 * first, since it caches both components and the starting local position that Slide snaps back to.
 */
using UnityEngine;
using DG.Tweening;
using Cysharp.Threading.Tasks;

namespace Dungeons
{
    /// <summary>
    /// ダンジョンの背景。フェードは同じオブジェクトの Transition コンポーネントで行う。
    /// </summary>
    public class Background : MonoBehaviour
    {
        /// <summary> Slide 1 回で左へ動く距離 </summary>
        private const float slideDistance = 1.0f;

        private SpriteRenderer spriteRenderer;
        private global::Transition transition;
        private Vector3 defaultPosition;

        private void Awake()
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
            transition = GetComponent<global::Transition>();
            defaultPosition = transform.localPosition;
        }

        public void SetEnabled(bool enabled)
        {
            spriteRenderer.enabled = enabled;
        }

        public void SetSprite(Sprite sprite)
        {
            spriteRenderer.sprite = sprite;
        }

        /// <summary> 透明度を from から to へ time 秒で変える </summary>
        public async UniTask Transition(float from, float to, float time)
        {
            // Setting from first makes each fade start at a known alpha, whatever an earlier fade
            // left.
            transition.SetAlpha(from);
            await transition.StartTransition(to, time);
        }

        /// <summary>
        /// 主人公が歩く間、背景を左へ流す。終わったら元の位置に戻す（繰り返し模様の背景）。
        /// </summary>
        public async UniTask Slide(float time)
        {
            // SetRelative makes the end value an offset, so from x 0 it moves to x -1 over the
            // given seconds; SetLink ties the tween to this object.
            await transform.DOLocalMoveX(-slideDistance, time)
                .SetRelative(true)
                .SetEase(Ease.Linear)
                .SetLink(gameObject);
            transform.localPosition = defaultPosition;
        }
    }
}
