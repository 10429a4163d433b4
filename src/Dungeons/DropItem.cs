/*
 * Animates a dropped-item icon. The drop animation slides the image down into its resting spot.
 * The pickup animation flies it to a target while it shrinks and spins, then hides it. Start
 * records the resting position and scale, and every drop reuses them. The drop animation resets
 * the position, scale and rotation that a pickup leaves behind, so the two animations can
 * alternate. The image is also hidden whenever the dungeon state becomes None, Suspension or
 * Clear.
 */
using Cysharp.Threading.Tasks.Linq;
using DG.Tweening;
using Cysharp.Threading.Tasks;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Dungeons
{
    public class DropItem : MonoBehaviour
    {
        [SerializeField] private DungeonManager dungeonManager;
        [SerializeField] private PositionConfig positionConfig;
        [SerializeField] private AnimConfig     animConfig;
        
        private Image   Image_DropItemImage;

        /// <summary>
        /// These are local values captured once in Start. Every drop animation ends here and
        /// restores this scale.
        /// </summary>
        private Vector2 defaultPosition;
        private Vector2 defaultScale;

        private void Awake()
        {
            Image_DropItemImage = GetComponent<Image>();
        }

        private void Start()
        {
            // Stays hidden until a drop animation shows it.
            SetEnabled(false);
            defaultPosition = transform.localPosition;
            defaultScale = transform.localScale;
            
            // ダンジョン終了時にドロップ画像を非表示にする
            dungeonManager.RPDungeonState
                .ObserveEveryValueChanged(a => a.Value)
                .Where(a =>
                    a == CDungeonState.None || 
                    a == CDungeonState.Suspension ||
                    a == CDungeonState.Clear)
                .Subscribe(value =>
                {
                    SetEnabled(false);
                }).AddTo(gameObject);
        }
        
        /// <summary> ドロップアイテムの出現アニメーション </summary>
        public async UniTask StartDropAnimation()
        {
            // Starts 0.4 local units above the rest point: a rest y of 1.0 starts at 1.4 and falls
            // back to 1.0.
            var position = new Vector2(defaultPosition.x, defaultPosition.y + 0.4f);
            SetPosition(position);
            SetScale(defaultScale);
            // Clears the spin and the shrink left by a previous pickup animation.
            SetRotate(0);
            
            SetEnabled(true);
            
            // SetLink ties the tween to this GameObject, so destroying the object kills the tween.
            await transform
                .DOLocalMove(defaultPosition, animConfig.ItemDropTime)
                .SetEase(Ease.Linear)
                .SetLink(gameObject);
        }

        /// <summary> ドロップアイテムの取得アニメーション </summary>
        public async UniTask StartGetAnimation(Vector2 endPosition)
        {
            // The three tweens start together. The move and the scale last ItemGetTime. The spin
            // waits ItemGetTime / 1.5 before it starts, so with 0.6 s it runs from 0.4 s to 1.0 s,
            // after the move has ended. DOMove targets a world position, unlike the local move in
            // the drop animation. The -1080 degrees are three full turns, which FastBeyond360
            // allows.
            DOTweenList tweenList = new DOTweenList(new Tween[]
            {
                transform
                    .DOMove(endPosition, animConfig.ItemGetTime)
                    .SetEase(Ease.InBack)
                    .SetLink(gameObject),

                transform
                    .DOScale(new Vector2(0.5f, 0.5f), animConfig.ItemGetTime)
                    .SetEase(Ease.InQuint)
                    .SetLink(gameObject),

                transform
                    .DORotate(new Vector3(0, 0, -1080), animConfig.ItemGetTime, RotateMode.FastBeyond360)
                    .SetDelay(animConfig.ItemGetTime / 1.5f)
                    .SetEase(Ease.InSine)
                    .SetLink(gameObject)
            });

            await tweenList;
            
            // The image is hidden only once the awaited tweens are done, so it stays visible for
            // the whole flight.
            SetEnabled(false);
        }

        public void SetEnabled(bool enabled)
        {
            Image_DropItemImage.enabled = enabled;
        }
        
        public void SetSprite(Sprite sprite)
        {
            Image_DropItemImage.sprite = sprite;
        }

        public void SetPosition(Vector2 position)
        {
            transform.localPosition = position;
        }

        public void SetScale(Vector2 scale)
        {
            transform.localScale = scale;
        }

        public void SetRotate(float angle)
        {
            // Sets the world rotation around z only, which discards any tilt on x or y.
            transform.rotation = Quaternion.Euler(0, 0, angle);
        }
    }   
}
