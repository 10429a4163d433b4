/*
 * Game states, implicitly numbered 0 to 13 in declaration order, so Introducing is the default
 * value.
 */
namespace Constants
{
    public enum CGameState
    {
        Introducing,
        Selling,
        System,
        Dungeon,
        DungeonClearSerif,
        GoingHome,
        Refining,
        OpeningShop,
        DragingItem,
        SelectingDungeon,
        GameOver,
        GameClear,
        Help,
        RefinePattern
    }
}
