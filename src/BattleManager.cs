/*
 * Holds the current battle state as an observable property and the turn number as a plain value
 * that raises no notifications.
 */
using UnityEngine;
using UniRx;

public class BattleManager : MonoBehaviour
{
    private ReactiveProperty<CBattleState> rpBattleState = new ReactiveProperty<CBattleState>();
    public IReadOnlyReactiveProperty<CBattleState> RPBattleState { get { return rpBattleState; } }
    public int Turn { get; private set; }

    public void SetBattleState(CBattleState battleState)
    {
        rpBattleState.Value = battleState;
    }

    public void SetTurn(int turn)
    {
        Turn = turn;
    }
}
