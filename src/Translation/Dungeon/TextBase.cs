/*
 * Gives dungeon text subclasses a DungeonManager reference assigned in the Inspector.
 */
using UnityEngine;

namespace Translation.Dungeon
{
    /// <summary>
    /// ダンジョン画面のテキストの基底クラス。
    /// </summary>
    public class TextBase : DungeonTextBase
    {
        [SerializeField] protected DungeonManager dungeonManager;
    }
}
