/*
 * Links a monster to a dungeon by their ids, with a boss flag, an encounter rate and the id of the
 * item it drops. Because each row carries its own dungeonId, one dungeon can have many rows.
 */
using UnityEngine;

/// <summary>
/// ダンジョンに出現するモンスターの情報。
/// </summary>
[System.Serializable]
public class DungeonAppearance
{
    public int id;
    public int dungeonId;
    public bool isBoss;
    /// <summary>
    /// Stored as a float; this class does not require the rates for one dungeon to sum to any
    /// value.
    /// </summary>
    public float encounterRate;
    public int monsterId;
    public int dropItemId; //ルート品

    public DungeonAppearance(int id, int dungeonId, bool isBoss, float encounterRate, int monsterId, int dropItemId)
    {
        this.id = id;
        this.dungeonId = dungeonId;
        this.isBoss = isBoss;
        this.encounterRate = encounterRate;
        this.monsterId = monsterId;
        this.dropItemId = dropItemId;
    }

    public override string ToString()
    {
        return JsonUtility.ToJson(this, true);
    }
}
