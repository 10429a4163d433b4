/*
 * Returns every descendant GameObject at any depth, leaving out the object itself; inactive ones
 * are included only when includeInactive is true.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class GameObjectExtensions
{
    public static List<GameObject> GetChildren(this GameObject self , bool includeInactive = false)
    {
        return self.GetComponentsInChildren<Transform>(includeInactive)
            .Where(c => c != self.transform).Select(c => c.gameObject).ToList();
    }
}
