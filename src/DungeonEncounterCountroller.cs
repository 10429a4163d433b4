/*
 * Picks the enemy for each dungeon round. When the dungeon changes, it splits that dungeon's
 * appearances into a boss and a pool of the rest, weighted by encounter rate. When the round
 * changes to a non-zero value and no appearance is set, rounds up to RoundCount draw from the pool
 * by weight and any later round gets the boss. The chosen monster is copied into a new Monster and
 * its HP set to full.
 */
using System.Linq;
using UniRx;
using UnityEngine;

public class DungeonEncounterCountroller : MonoBehaviour
{
    [SerializeField] DungeonManager dungeonManager;
    System.Collections.Generic.List<DungeonAppearance> dungeonAppearanceList;
    System.Collections.Generic.List<Monster> monsterList;
    System.Collections.Generic.List<DungeonAppearance> nowDungeonsAppearances;
    /// <summary>
    /// Maps appearance id to encounter rate, the weights for RandomUtils.RandomWithWeight; Add
    /// throws if two pool entries share an id.
    /// </summary>
    System.Collections.Generic.Dictionary<int, float> nowDungeonsAppearanceDict;
    int roundCount;
    DungeonAppearance boss;
    void Start()
    {
        dungeonAppearanceList = LoadCSVUtils.LoadDungeonAppearanceList();
        monsterList = LoadCSVUtils.LoadMonsterList();

        dungeonManager.RPDungeon.ObserveEveryValueChanged(a => a.Value)
            .Where(value => value != null)
            .Subscribe((dungeon) =>
            {
                roundCount = dungeon.RoundCount;
                int dungeonId = dungeon.Id;
                nowDungeonsAppearances = dungeonAppearanceList.Where(i => i.dungeonId == dungeonId).ToList();
                boss = nowDungeonsAppearances.Find(i => i.isBoss);
                // The boss is taken out of the pool so it can only appear after the last normal
                // round.
                nowDungeonsAppearances.Remove(boss);
                nowDungeonsAppearanceDict = new System.Collections.Generic.Dictionary<int, float>();
                nowDungeonsAppearances.ForEach(appearance =>
                {
                    nowDungeonsAppearanceDict.Add(appearance.id, appearance.encounterRate);
                });
            })
            .AddTo(this.gameObject);

        dungeonManager.RPRound.ObserveEveryValueChanged(a => a.Value)
            .Where(value => value != 0)
            .Where(_ => dungeonManager.RPDungeonAppearance.Value == null)
            .Subscribe(round =>
            {
                if (round <= roundCount)
                {
                    var appearanceId = RandomUtils.RandomWithWeight(nowDungeonsAppearanceDict);
                    var dungeonAppearance = dungeonAppearanceList.Find(i => i.id == appearanceId);

                    dungeonManager.SetDungeonAppearance(dungeonAppearance);
                }
                else
                {
                    dungeonManager.SetDungeonAppearance(boss);
                }

                var monster = monsterList.Find(i => i.id == dungeonManager.RPDungeonAppearance.Value.monsterId);
                // A new Monster is built from the template's fields so the one handed to
                // DungeonManager is not the list entry.
                var newMonster = new Monster(
                    monster.id,
                    monster.fileName,
                    monster.monsterName,
                    monster.hp,
                    monster.attack,
                    monster.defense,
                    monster.speed,
                    monster.cAttribute,
                    monster.exp
                );

                dungeonManager.SetMonster(newMonster);
                // The fight starts with the monster's full hp.
                dungeonManager.SetMonsterHp(dungeonManager.RPMonster.Value.hp);
            })
            .AddTo(this.gameObject);
    }
}
