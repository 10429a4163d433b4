using Constants;

/// <summary>
/// バトル関連のenum
/// </summary>
public enum CCharCamp
{
    /// <summary>
    /// Ally is 0, so an unset camp field reads as Ally.
    /// </summary>
    Ally = 0,
    Enemy
}

/// <summary>
/// バトル状態
/// </summary>
public enum CBattleState
{
    /// <summary>
    /// None is 0, so an unset state reads as None.
    /// </summary>
    None = 0,
    Start,
    AllyTurn,
    EnemyTurn,
    Won,
    Loss,
    Wait
}
