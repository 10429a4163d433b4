/*
 * Plain holder for a level, total experience and four combat stats, filled by the constructor in
 * that order and printable as indented JSON.
 */
using UnityEngine;

/// <summary>
/// 基礎ステータス情報。
/// </summary>
public class BaseStatus
{
    public int level, totalExp, hp, attack, defense, speed;

    public BaseStatus(int level, int totalExp, int hp, int attack, int defense, int speed)
    {
        this.level = level;
        this.totalExp = totalExp;
        this.hp = hp;
        this.attack = attack;
        this.defense = defense;
        this.speed = speed;
    }

    public override string ToString()
    {
        return JsonUtility.ToJson(this, true);
    }
}
