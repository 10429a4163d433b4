using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;

public static class RandomUtils
{
    /// <summary>
    /// ランダムで選択して確立に当たったらtrueを返す
    /// </summary>
    /// <param name="percent">当たり確率</param>
    public static bool RandomWithPercent(float percent)
    {
        // Range(0, 100) yields 0 to 99, so roll + 1 runs 1 to 100. The fraction of percent is cut
        // off: 30.9 gives a 30% chance, 0 never hits and 100 or more always does.
        int roll = UnityEngine.Random.Range(0, 100);
        bool isSelected = (roll + 1) <= (int)percent;  // 事象発生判定

        return isSelected;
    }

    /// <summary>
    /// 重み付きで抽選して、抽選された要素番号を返す
    /// </summary>
    /// <param name="randomDict"></param>
    /// <returns></returns>
    public static int RandomWithWeight(Dictionary<int, float> randomDict)
    {
        var sum = 0f;
        foreach (var item in randomDict)
        {
            sum += item.Value;
        }

        // Example: weights {1: 1, 2: 3} sum to 4; a point below 1 picks key 1, otherwise key 2, so
        // the odds are 25% and 75%.
        var randomPoint = UnityEngine.Random.value * sum;

        foreach (var item in randomDict)
        {
            if (randomPoint < item.Value)
            {
                return item.Key;
            }
            else
            {
                randomPoint -= item.Value;
            }
        }
        // Reached only when the dictionary is empty or every weight is zero; returns 0, which may
        // also be a real key.
        return default(int);
    }

    /// <summary>
    /// ランダムで要素を取得
    /// </summary>
    /// <param name="Params">可変長引数</param>
    /// <returns>いずれかの要素</returns>
    public static T GetRandom<T>(params T[] Params)
    {
        // Range with int bounds excludes the upper bound, so every index is valid; an empty input
        // throws.
        return Params[UnityEngine.Random.Range(0, Params.Length)];
    }

    /// <summary>
    /// ランダムで要素を取得
    /// </summary>
    /// <param name="Params">可変長引数</param>
    /// <returns>いずれかの要素</returns>
    public static T GetRandom<T>(List<T> Params)
    {
        return Params[UnityEngine.Random.Range(0, Params.Count)];
    }
}
