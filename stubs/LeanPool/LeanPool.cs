// Stand-in for Lean Pool's LeanPool: Spawn clones a prefab or reuses a despawned clone of it; Despawn deactivates a clone and keeps it.
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Pool
{
    public static class LeanPool
    {
        // Despawned clones per prefab, and the prefab of every clone the pool made.
        private static readonly Dictionary<GameObject, List<GameObject>> despawned = new Dictionary<GameObject, List<GameObject>>(ReferenceEqualityComparer.Instance);
        private static readonly Dictionary<GameObject, GameObject> prefabOfClone = new Dictionary<GameObject, GameObject>(ReferenceEqualityComparer.Instance);

        public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            GameObject clone = Take(prefab, parent, false);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.SetActive(true);
            return clone;
        }

        public static T Spawn<T>(T prefab, Transform parent = null, bool worldPositionStays = false) where T : Object
        {
            GameObject prefabObject = GameObject.Of(prefab);
            GameObject clone = Take(prefabObject, parent, worldPositionStays);
            clone.SetActive(true);
            return Result<T>(clone);
        }

        public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object
        {
            return Result<T>(Spawn(GameObject.Of(prefab), position, rotation, parent));
        }

        public static void Despawn(Component clone, float delay = 0)
        {
            Despawn(clone.gameObject, delay);
        }

        /// <summary>
        /// Deactivates the clone and moves it to the scene root, ready for the next Spawn of its prefab.
        /// The game never passes a delay, so it is not used. An object the pool did not make is destroyed.
        /// </summary>
        public static void Despawn(GameObject clone, float delay = 0)
        {
            if (!prefabOfClone.TryGetValue(clone, out GameObject prefab))
            {
                Object.Destroy(clone);
                return;
            }
            List<GameObject> list = despawned[prefab];
            if (list.Contains(clone))
            {
                return;
            }
            clone.SetActive(false);
            clone.transform.SetParent(null, false);
            list.Add(clone);
        }

        /// <summary>Forgets every pool (for Host.Reset).</summary>
        internal static void Reset()
        {
            despawned.Clear();
            prefabOfClone.Clear();
        }

        /// <summary>A despawned clone moved under parent, or a new clone made under parent.</summary>
        private static GameObject Take(GameObject prefab, Transform parent, bool worldPositionStays)
        {
            if (!despawned.TryGetValue(prefab, out List<GameObject> list))
            {
                list = new List<GameObject>();
                despawned.Add(prefab, list);
            }
            // Clones destroyed while despawned (a scene change) are dropped.
            list.RemoveAll(clone => clone == null);
            if (list.Count > 0)
            {
                GameObject reused = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
                reused.transform.SetParent(parent, worldPositionStays);
                return reused;
            }
            GameObject clone = Object.Instantiate(prefab, parent);
            prefabOfClone.Add(clone, prefab);
            return clone;
        }

        private static T Result<T>(GameObject clone) where T : Object
        {
            if (clone is T asT)
            {
                return asT;
            }
            return clone.GetComponent<T>();
        }
    }
}
