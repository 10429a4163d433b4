/*
 * Flashes the label's existing text, rising from (-2, 0), whenever the character's level changes
 * outside the Walk dungeon state.
 */
using UniRx;
using Dungeons;

public class LevelUpText : DungeonTextBase
{
    [UnityEngine.SerializeField] private DungeonManager dungeonManager;
    [UnityEngine.SerializeField] private MainCharaStatusManager mainCharaStatusManager;
    [UnityEngine.SerializeField] private AnimConfig animConfig;

    private void Start()
    {
        InitGetComponent();

        SetEnabled(false);

        // Skip(1) drops the value emitted at subscription, so the label is not shown at startup.
        mainCharaStatusManager.RPLevel.ObserveEveryValueChanged(a => a.Value).Skip(1)
            .Where(_ => dungeonManager.RPDungeonState.Value != CDungeonState.Walk)
            .Subscribe(async value =>
            {
            SetPosition(new UnityEngine.Vector2(-2.0f, 0f));
            SetEnabled(true);
            await MoveTextY(+0.5f, animConfig.BattleTextTime);
            SetEnabled(false);
        }).AddTo(gameObject);
    }
}
