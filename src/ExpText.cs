/*
 * Shows a rising "+N EXP" label, with a sound effect, each time a battle is won outside the Walk
 * dungeon state.
 */
using UniRx;
using Dungeons;

public class ExpText : DungeonTextBase
{
    [UnityEngine.SerializeField] private DungeonManager dungeonManager;
    [UnityEngine.SerializeField] private BattleManager battleManager;
    [UnityEngine.SerializeField] private AnimConfig animConfig;

    private void Start()
    {
        InitGetComponent();

        SetEnabled(false);

        //モンスターに勝利したら表示
        battleManager.RPBattleState.ObserveEveryValueChanged(a => a.Value)
                                   .Where(_ => dungeonManager.RPDungeonState.Value != CDungeonState.Walk)
                                   .Where(value => value == CBattleState.Won)
                                   .Subscribe(async value =>
                                   {
                                       // For example, a monster with exp 12 produces "+12EXP".
                                       Text_text.text = string.Format("+{0}EXP", dungeonManager.RPMonster.Value.exp);
                                       SEController.ObtainExp();
                                       SetPosition(new UnityEngine.Vector2(-2.0f, 0));
                                       SetEnabled(true);
                                       // The label starts at (-2, 0), rises to local y 0.5 over
                                       // BattleTextTime, and is then hidden.
                                       await MoveTextY(+0.5f, animConfig.BattleTextTime);
                                       SetEnabled(false);
                                   }).AddTo(gameObject);
    }
}
