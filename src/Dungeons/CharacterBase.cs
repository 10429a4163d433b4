/*
 * Base for dungeon characters that slides the transform along local X with DOTween, awaited
 * through UniTask, and shows or hides the character. Subclasses may override the virtual moves;
 * spriteRenderer must be assigned before SetEnabled is called.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using DG.Tweening;
using Cysharp.Threading.Tasks;
using UniRx;

namespace Dungeons
{
    public abstract class CharacterBase : MonoBehaviour
    {
        #region Field

        protected SpriteRenderer spriteRenderer;
        protected Animator animator;
        #endregion
        #region Method
        public virtual async UniTask WalkRight(float endPos, float animTime)
        {
            // SetLink ties the tween to this object, so destroying the object kills the tween.
            await transform.DOLocalMoveX(endPos, animTime)
                .SetEase(Ease.Linear)
                .SetLink(gameObject);
        }
        public virtual async UniTask WalkLeft(float endPos, float animTime)
        {
            await transform.DOLocalMoveX(endPos, animTime)
                .SetEase(Ease.Linear)
                .SetLink(gameObject);
        }
        /// <summary>
        /// Two yoyo loops go to movePos and back, so the move lasts twice animTime and ends at the
        /// starting X, e.g. 0 to 1 and back to 0 in 0.4s for animTime 0.2.
        /// </summary>
        public virtual async UniTask Attack(float movePos, float animTime)
        {
            await transform.DOLocalMoveX(movePos, animTime)
                .SetLoops(2, LoopType.Yoyo)
                .SetEase(Ease.Linear)
                .SetLink(gameObject);
        }

        public virtual async UniTask BeAttacked(float movePos, float animTime)
        {
            await transform.DOLocalMoveX(movePos, animTime)
                .SetLoops(2, LoopType.Yoyo)
                .SetEase(Ease.Linear)
                .SetLink(gameObject);
        }
        /// <summary>
        /// The Vector2 becomes a Vector3 with z set to 0, so this also resets local z.
        /// </summary>
        public void SetPosition(Vector2 position)
        {
            transform.localPosition = position;
        }
        /// <summary>
        /// Hides only the sprite; the object and its scripts stay active, unlike SetActive.
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            spriteRenderer.enabled = enabled;
        }
        public void SetActive(bool active)
        {
            gameObject.SetActive(active);
        }
        #endregion
    }
}
