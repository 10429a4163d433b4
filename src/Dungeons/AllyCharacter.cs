/*
 * Animates a party member in a dungeon scene: each method pairs an animator trigger with a linear
 * local-X tween, and awaiting its UniTask lets callers run the steps in order.
 */
using Constants;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Dungeons
{
    public class AllyCharacter : CharacterBase
    {
        private void Awake()
        {
            spriteRenderer = this.GetComponent<SpriteRenderer>();
            animator = GetComponent<Animator>();
        }

        public async UniTask WalkRight(float endPos, float animTime)
        {
            animator.SetTrigger(CMainCharaAnimation.WalkBottomRight.ToString());
            // SetLink kills the tween if this GameObject is destroyed.
            await transform.DOLocalMoveX(endPos, animTime).SetEase(Ease.Linear).SetLink(gameObject);
            animator.SetTrigger(CMainCharaAnimation.IdleBottomRight.ToString());
            // One frame lets the animator take the idle trigger before the caller continues.
            await UniTask.DelayFrame(1);
        }
        public async UniTask WalkLeft(float endPos, float animTime)
        {
            animator.SetTrigger(CMainCharaAnimation.WalkBottomLeft.ToString());
            await transform.DOLocalMoveX(endPos, animTime).SetEase(Ease.Linear).SetLink(gameObject);
            animator.SetTrigger(CMainCharaAnimation.IdleBottomRight.ToString());
            await UniTask.DelayFrame(1);
        }
        public async UniTask Attack(float movePos, float animTime)
        {
            // Two yoyo loops go out to movePos and back, so an animTime of 0.2 s gives a 0.4 s
            // lunge that ends where it started.
            await transform.DOLocalMoveX(movePos, animTime).SetLoops(2, LoopType.Yoyo).SetEase(Ease.Linear).SetLink(gameObject);
        }
        

        public async UniTask BeAttacked(float movePos, float animTime)
        {
            animator.SetTrigger(CMainCharaAnimation.ReceiveDamage.ToString());
            // The damage animation starts a frame before the knockback motion.
            await UniTask.DelayFrame(1);
            await transform.DOLocalMoveX(movePos, animTime).SetLoops(2, LoopType.Yoyo).SetEase(Ease.Linear).SetLink(gameObject);
            animator.SetTrigger(CMainCharaAnimation.IdleBottomRight.ToString());
            await UniTask.DelayFrame(1);
        }
    }
}
