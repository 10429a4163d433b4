/*
 * Serializable snapshot of a dungeon run in progress, written with a slot's main save only while
 * the dungeon state is not None.
 */
using System;
using System.Collections.Generic;

namespace Dungeons
{
    /// <summary>
    /// 探索中ダンジョンのセーブデータ。
    /// </summary>
    [Serializable]
    public class SaveData
    {
        public int DungeonId;
        public int Round;
        public DungeonAppearance DungeonAppearance;
        public Monster Monster;
        public int MonsterHp;
        public List<Item> ObtainedItems = new List<Item>();
        public CBattleState BattleState;
        public int Turn;
    }
}
