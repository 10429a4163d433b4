/*
 * Turns attacker and defender stats, an element matchup and a random percentage into an integer
 * damage value for either side of a battle. Element rates come from a fixed Fire/Water/Grass
 * cycle: Fire beats Grass, Grass beats Water, Water beats Fire. The winning side gets the config's
 * Dominance, the losing side gets minus Inferior, and other pairs get 0. Results below 1 are
 * replaced by a random 1 to 3.
 */
using UnityEngine;

public class DamageCalculator
{
    private CommonConfig commonConfig;
    private int randomDamageUpperLimit;
    public DamageCalculator(CommonConfig commonConfig)
    {
        this.commonConfig = commonConfig;
        // Integer Random.Range excludes its maximum, so adding 1 makes the configured upper limit
        // reachable.
        randomDamageUpperLimit = commonConfig.RandomDamageUpperLimit + 1;
    }

    /// <summary>
    /// 属性のダメージを計算
    /// </summary>
    /// <param name="atkAttribute">攻撃側の属性</param>
    /// <param name="defAttribute">防御側の属性</param>
    /// <returns>属性ダメージの倍率</returns>
    private float CalcOfAttributeDamage(Constants.CAttribute atkAttribute, Constants.CAttribute defAttribute)
    {
        switch (atkAttribute)
        {
            case Constants.CAttribute.Fire:
                switch (defAttribute)
                {
                    case Constants.CAttribute.Grass:
                        return Dominance();
                    case Constants.CAttribute.Water:
                        return Inferior();
                }
                break;
            case Constants.CAttribute.Water:
                switch (defAttribute)
                {
                    case Constants.CAttribute.Fire:
                        return Dominance();
                    case Constants.CAttribute.Grass:
                        return Inferior();
                }
                break;
            case Constants.CAttribute.Grass:
                switch (defAttribute)
                {
                    case Constants.CAttribute.Fire:
                        return Inferior();
                    case Constants.CAttribute.Water:
                        return Dominance();
                }
                break;
        }
        // Pairs outside the cycle, including same-element pairs, add no bonus.
        return 0;
    }

    private float Dominance()
    {
        // Reads the config again on each call instead of using the stored commonConfig.
        return LoadCSVUtils.LoadCommonConfig().Dominance;
    }

    private float Inferior()
    {
        return LoadCSVUtils.LoadCommonConfig().Inferior * -1;
    }

    public int CalcDamageWithAllyAttack(MainCharaStatusManager mainCharaStatusManager, System.Collections.Generic.List<Item> equipments, Monster appearanceMonster)
    {
        var attributeDamageRate = 0f;
        foreach (var equipment in equipments)
        {
            if (equipment == null) continue;
            // The rate is overwritten on each pass, so only the last non-null equipment's element
            // counts.
            attributeDamageRate = CalcOfAttributeDamage(equipment.cAttribute, appearanceMonster.cAttribute);
        }

        // Example: attack 20, defense 5, Dominance 0.5 gives 15 * 1.5 = 22.5. A random roll of 10
        // adds 10% for 24.75, returned as 24.
        float damage = (mainCharaStatusManager.RPAttack.Value - appearanceMonster.defense) * (1 + attributeDamageRate);
        damage += damage * (Random.Range(commonConfig.RandomDamageLowerLimit, randomDamageUpperLimit) / 100f);
        // When defense meets or exceeds attack the value is 0 or negative, so the hit still deals
        // a random 1 to 3.
        return damage >= 1 ? (int)damage : Random.Range(1, 4);
    }

    public int CalcDamageWithEnemyAttack(MainCharaStatusManager mainCharaStatusManager, System.Collections.Generic.List<Item> equipments, Monster appearanceMonster)
    {
        float attributeDamageRate = 0;
        foreach (var equipment in equipments)
        {
            if (equipment == null) continue;
            // Attacker and defender are swapped: the monster's element attacks the last non-null
            // equipment's element.
            attributeDamageRate = CalcOfAttributeDamage(appearanceMonster.cAttribute, equipment.cAttribute);
        }

        float damage = (appearanceMonster.attack - mainCharaStatusManager.RPDefense.Value) * (1 + attributeDamageRate);
        damage += damage * (Random.Range(commonConfig.RandomDamageLowerLimit, randomDamageUpperLimit) / 100f);
        return damage >= 1 ? (int)damage : Random.Range(1, 4);
    }
}
