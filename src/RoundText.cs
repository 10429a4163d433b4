/*
 * Slides a "round/total" label across the screen each time the dungeon enters the Walk state, and
 * hides it when the state changes away.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UniRx;
using Dungeons;

public class RoundText : DungeonTextBase
{
    [UnityEngine.SerializeField] private DungeonManager dungeonManager;
    [UnityEngine.SerializeField] private AnimConfig animConfig;

    /// <summary>
    /// The text component is fetched in Awake so it is ready before Start's subscription first
    /// fires and calls IsEnabled.
    /// </summary>
    private void Awake()
    {
        InitGetComponent();
    }

    private void Start()
    {
        // With a PlayerWalkTime of 1.0, slide-in takes 0.4, the drift 0.6 and slide-out 0.28, for
        // 1.28 in all.
        var slideInTime = animConfig.PlayerWalkTime * 0.4f;
        var slideOutTime = slideInTime * 0.7f;

        dungeonManager.RPDungeonState.ObserveEveryValueChanged(a => a.Value).Subscribe(async dungeonState =>
        {
            if (dungeonState == CDungeonState.Walk)
            {
                // Round 1 and rounds beyond RoundCount show nothing; for example, round 3 of 5
                // shows "3/5".
                if (dungeonManager.RPRound.Value != 1 && dungeonManager.RPRound.Value <=
                    dungeonManager.RPDungeon.Value.RoundCount)
                {
                    SetText(string.Format("{0}/{1}", dungeonManager.RPRound.Value,
                                      dungeonManager.RPDungeon.Value.RoundCount));
                    // The label enters from x 4.6, slows through 0.8 to -0.8, then exits to -4.6.
                    // It stays enabled until the state leaves Walk.
                    SetPosition(new UnityEngine.Vector2(4.6f, 0f));
                    SetEnabled(true);
                    await UniTask.WhenAll(
                        MoveTextX(0.8f, slideInTime).AsAsyncUnitUniTask()
                        );
                    await MoveTextX(-0.8f, animConfig.PlayerWalkTime * 0.6f);
                    await UniTask.WhenAll(
                        MoveTextX(-4.6f, slideOutTime).AsAsyncUnitUniTask()
                        );
                }
            }
            else
            {
                if (IsEnabled())
                {
                    SetEnabled(false);
                }
            }
        }).AddTo(gameObject);
    }

    public async UniTask MoveTextX(float endPos, float animTime)
    {
        // This moves only the local x position, linearly, with the tween linked to this
        // GameObject.
        await transform.DOLocalMoveX(endPos, animTime)
            .SetEase(Ease.Linear).SetLink(gameObject);
    }
}
