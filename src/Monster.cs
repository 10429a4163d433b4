/*
 * Holds one monster's id, asset file name, name, four combat stats, attribute and the experience
 * it gives, printable as indented JSON. DungeonAppearance refers to it through monsterId.
 */
using UnityEngine;

/// <summary>
/// モンスターの情報
/// </summary>
[System.Serializable]
public class Monster
{
    public int id;
    public string fileName;
    public string monsterName;

    /// <summary>
    /// Stats follow the order hp, attack, defense, speed, matching Item and BaseStatus.
    /// </summary>
    public int hp, attack, defense, speed;

    public Constants.CAttribute cAttribute;

    public int exp; //モンスターを倒した時の経験値

    public Monster(int id, string fileName, string monsterName, int hp, int attack, int defense, int speed,
        Constants.CAttribute cAttribute, int exp)
    {
        this.id = id;
        this.fileName = fileName;
        this.monsterName = monsterName;
        this.hp = hp;
        this.attack = attack;
        this.defense = defense;
        this.speed = speed;
        this.cAttribute = cAttribute;
        this.exp = exp;
    }

    public override string ToString()
    {
        return JsonUtility.ToJson(this, true);
    }
}
