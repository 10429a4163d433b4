/*
 * Orders the positions of a speed list from fastest to slowest. For example, speeds [5, 9, 7] give
 * [1, 2, 0]. An empty list gives an empty result.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

//素早さ値のインデックスが格納されたList<int>を返す
public class AgilityComparer
{
    /// <summary>
    /// 素早さのリストを受け取り、インデックスが格納されたList<int>を返す
    /// </summary>
    /// <param name="speedList"></param>
    /// <returns></returns>
    public List<int> Compare(List<int> speedList)
    {
        //int型の連想配列（インデックス値：素早さ）
        Dictionary<int, int> speedByIndex = new Dictionary<int, int>();
        for (int i = 0; i < speedList.Count; i++)
        {
            // Each key is the element's position in speedList, so the result holds positions, not
            // speed values.
            speedByIndex.Add(i, speedList[i]);
        }

        //素早さの降順でソート
        return speedByIndex.OrderByDescending(i => i.Value).Select(i => i.Key).ToList();
    }
}
