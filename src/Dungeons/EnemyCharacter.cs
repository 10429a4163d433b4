/*
 * Keeps the enemy sprite in step with the dungeon's current monster: each non-null monster loads
 * its sprite, is made fully opaque, and has SetEnabled(false) called on it. Down fades the sprite
 * out, then calls SetEnabled(false) and restores opacity.
 */
using DG.Tweening;
using UnityEngine;
using Cysharp.Threading.Tasks;
using UniRx;

namespace Dungeons
{
    public class EnemyCharacter:CharacterBase
    {
        [SerializeField]
        DungeonManager dungeonManager;

         void Awake()
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
        }
        void Start()
        {
            // ObserveEveryValueChanged polls Value every frame, so a new monster is picked up on
            // reassignment; AddTo ends the subscription when this GameObject is destroyed.
            dungeonManager.RPMonster.ObserveEveryValueChanged(a => a.Value)
               .Where(value => value != null)
               .Subscribe(value=> 
               {
                   // Load
                   string fileName= value.fileName;
                   spriteRenderer.sprite = LoadSpriteUtils.GetMosterSprite(fileName);
                   // 透過を1にする
                   spriteRenderer.material.DOFade(endValue: 1, duration: 0)
                       .SetLink(gameObject);
                   spriteRenderer.material.color = new (1, 1, 1, 1);
                   SetEnabled(false);
      
               })
               .AddTo(gameObject);
        }

        //死んだらフェードアウトする
        public async UniTask Down(float animTime)
        {
            await spriteRenderer.material.DOFade(
                endValue: 0,
                duration: animTime)
                .SetLink(gameObject);

            SetEnabled(false);
            // Opacity is restored after the fade so the next sprite shown starts visible.
            spriteRenderer.material.color = new(1, 1, 1, 1);
        }
    }
}
