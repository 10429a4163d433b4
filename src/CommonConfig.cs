/*
 * Holds game-wide tuning values: starting, clearing and maximum capital, many percentages and
 * rates, decrease parameters, damage limits and map event timings. All are public fields set once
 * by the constructor. The constructor copies them without checks, so every range and sum is
 * exactly what the caller passes.
 */
using UnityEngine;

/// <summary>
/// 共通コンフィグ設定
/// </summary>
public class CommonConfig
{
    /// <summary>
    /// Capital values are ints while percentages and rates are floats; this class does not fix
    /// whether a percentage is meant as 0 to 1 or 0 to 100.
    /// </summary>
    public int InitCapital;
    public int ClearCapital;
    public float GeneratePercent;
    /// <summary>
    /// The five customer percentages are separate fields, and nothing here requires them to add up
    /// to any total. The same holds for the three route percentages below.
    /// </summary>
    public float Customer01Percent;
    public float Customer02Percent;
    public float Customer03Percent;
    public float Customer04Percent;
    public float Customer05Percent;
    public float RouteAPercent;
    public float RouteBPercent;
    public float RouteCPercent;
    /// <summary>
    /// The five decrease values mix int and float types, so the float ones, DecreaseRise among
    /// them, can hold fractions while the others cannot.
    /// </summary>
    public int DecreaseSlope;
    public int DecreaseBase;
    public int DecreaseThresholdDay;
    public float DecreaseRise;
    public int DecreaseMax;
    public float AlhecmiseEffectSpeed;
    public float Dominance;
    public float Inferior;
    /// <summary>
    /// Lower and upper bounds of a random damage range; this class does not enforce that the lower
    /// bound is the smaller one.
    /// </summary>
    public int RandomDamageLowerLimit;
    public int RandomDamageUpperLimit;
    public float RecoveryPercent;
    public float MapEventInterval;
    public float MapEventDispalyTime;
    /// <summary>
    /// Money, trash and item map event percentages are stored separately from the interval and
    /// display time above.
    /// </summary>
    public float MoneyMapEventPercent;
    public float TrashMapEventPercent;
    public float ItemMapEventPercent;
    public float CustomerVisitAdditionRate;
    public float CustomerVisitUpSustainedInterval;
    /// <summary>
    /// One percentage per rarity from D to S, the same five levels SEController has alchemy sounds
    /// for.
    /// </summary>
    public float ItemRarityDPercent;
    public float ItemRarityCPercent;
    public float ItemRarityBPercent;
    public float ItemRarityAPercent;
    public float ItemRaritySPercent;
    public int CapitalLimit;

    /// <summary>
    /// Takes all 35 values by position in field order. Because long runs of neighbouring parameters
    /// share the same type, swapping two arguments still compiles, so every call site has to follow
    /// this exact order.
    /// </summary>
    public CommonConfig(int initCapital, int clearCapital, float generatePercent, float customer01Percent, float customer02Percent,
        float customer03Percent, float customer04Percent, float customer05Percent, float routeAPercent, float routeBPercent, float routeCPercent,
        int decreaseSlope, int decreaseBase, int decreaseThresholdDay, float decreaseRise, int decreaseMax,
        float alhecmiseEffectSpeed, float dominance, float inferior, int randomDamageLowerLimit, int randomDamageUpperLimit,
        float recoveryPercent, float mapEventInterval, float mapEventDispalyTime, float moneyMapEventPercent, float trashMapEventPercent, float itemMapEventPercent,
        float customerVisitAdditionRate, float customerVisitUpSustainedInterval,
        float itemRarityDPercent, float itemRarityCPercent, float itemRarityBPercent, float itemRarityAPercent, float itemRaritySPercent,
        int capitalLimit)
    {
        this.InitCapital = initCapital;
        this.ClearCapital = clearCapital;
        this.GeneratePercent = generatePercent;
        this.Customer01Percent = customer01Percent;
        this.Customer02Percent = customer02Percent;
        this.Customer03Percent = customer03Percent;
        this.Customer04Percent = customer04Percent;
        this.Customer05Percent = customer05Percent;
        this.RouteAPercent = routeAPercent;
        this.RouteBPercent = routeBPercent;
        this.RouteCPercent = routeCPercent;
        this.DecreaseSlope = decreaseSlope;
        this.DecreaseBase = decreaseBase;
        this.DecreaseThresholdDay = decreaseThresholdDay;
        this.DecreaseRise = decreaseRise;
        this.DecreaseMax = decreaseMax;
        this.AlhecmiseEffectSpeed = alhecmiseEffectSpeed;
        this.Dominance = dominance;
        this.Inferior = inferior;
        this.RandomDamageLowerLimit = randomDamageLowerLimit;
        this.RandomDamageUpperLimit = randomDamageUpperLimit;
        this.RecoveryPercent = recoveryPercent;
        this.MapEventInterval = mapEventInterval;
        this.MapEventDispalyTime = mapEventDispalyTime;
        this.MoneyMapEventPercent = moneyMapEventPercent;
        this.TrashMapEventPercent = trashMapEventPercent;
        this.ItemMapEventPercent = itemMapEventPercent;
        this.CustomerVisitAdditionRate = customerVisitAdditionRate;
        this.CustomerVisitUpSustainedInterval = customerVisitUpSustainedInterval;
        this.ItemRarityDPercent = itemRarityDPercent;
        this.ItemRarityCPercent = itemRarityCPercent;
        this.ItemRarityBPercent = itemRarityBPercent;
        this.ItemRarityAPercent = itemRarityAPercent;
        this.ItemRaritySPercent = itemRaritySPercent;
        this.CapitalLimit = capitalLimit;
    }

    /// <summary>
    /// Prints every public field as indented JSON, which lets a loaded config be checked value by
    /// value.
    /// </summary>
    public override string ToString()
    {
        return JsonUtility.ToJson(this, true);
    }
}
