using Constants;

/// <summary>
/// ダンジョン中の各種状態
/// </summary>
public enum CDungeonState
{
    /// <summary>
    /// None is 0, so an unset state reads as None.
    /// </summary>
    None = 0,
    Start,
    Walk,
    Battle,
    Suspension,
    Clear
}
