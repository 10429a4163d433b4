/*
 * A floating damage number that starts hidden and moves along a single linear jump arc to a local
 * target.
 */
using UnityEngine;
using UniRx;
using DG.Tweening;
using Cysharp.Threading.Tasks;

public class DamageText : DungeonTextBase
{
    private void Start()
    {
        InitGetComponent();

        SetEnabled(false);
    }

    public async UniTask MoveText(Vector2 endPos, float animTime)
    {
        // Jump height is 0.5 with one jump; SetLink ties the tween's lifetime to this GameObject.
        await transform.DOLocalJump(new Vector3(endPos.x, endPos.y), 0.5f, 1, animTime)
            .SetEase(Ease.Linear).SetLink(gameObject);
    }
}
