// Stand-in for PathologicalGames PoolManager's SpawnPool: keeps instances of registered prefabs,
// hands out an inactive one (or a new clone) on Spawn and takes it back, inactive, on Despawn.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        /// <summary>Registered prefabs by name.</summary>
        public Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();
        public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();

        private readonly Dictionary<string, PrefabPool> pools = new Dictionary<string, PrefabPool>();

        /// <summary>Registers the pool's prefab under its name and makes its preloaded instances.</summary>
        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            string name = prefabPool.prefab.name;
            if (pools.ContainsKey(name))
            {
                return;
            }
            prefabPool.spawnPool = this;
            pools[name] = prefabPool;
            prefabs[name] = prefabPool.prefab;
            for (int i = 0; i < prefabPool.preloadAmount; i++)
            {
                if (prefabPool.limitInstances && prefabPool.totalCount >= prefabPool.limitAmount)
                {
                    break;
                }
                Transform inst = MakeInstance(prefabPool);
                inst.gameObject.SetActive(false);
                prefabPool.despawned.Add(inst);
            }
        }

        /// <summary>An active instance of the named prefab, or null when the name is unknown or the limit is reached.</summary>
        public Transform Spawn(string prefabName)
        {
            PrefabPool pool;
            if (!pools.TryGetValue(prefabName, out pool))
            {
                return null;
            }
            pool.despawned.RemoveAll(t => t == null);
            pool.spawned.RemoveAll(t => t == null);
            Transform inst;
            if (pool.despawned.Count > 0)
            {
                inst = pool.despawned[0];
                pool.despawned.RemoveAt(0);
            }
            else if (!pool.limitInstances || pool.totalCount < pool.limitAmount)
            {
                inst = MakeInstance(pool);
            }
            else if (pool.limitFIFO && pool.spawned.Count > 0)
            {
                inst = pool.spawned[0];
                pool.spawned.RemoveAt(0);
                inst.gameObject.SetActive(false);
            }
            else
            {
                return null;
            }
            pool.spawned.Add(inst);
            inst.gameObject.SetActive(true);
            return inst;
        }

        /// <summary>Takes a spawned instance back (inactive, under the pool); false when it is not one of this pool's.</summary>
        public bool Despawn(Transform instance)
        {
            foreach (PrefabPool pool in pools.Values)
            {
                if (pool.spawned.Remove(instance))
                {
                    instance.gameObject.SetActive(false);
                    instance.parent = transform;
                    pool.despawned.Add(instance);
                    if (pool.cullDespawned && !pool.culling && pool.totalCount > pool.cullAbove)
                    {
                        pool.culling = true;
                        StartCoroutine(Cull(pool));
                    }
                    return true;
                }
            }
            return false;
        }

        public void DespawnAll()
        {
            foreach (PrefabPool pool in pools.Values)
            {
                foreach (Transform inst in pool.spawned.ToArray())
                {
                    if (inst != null)
                    {
                        Despawn(inst);
                    }
                }
                pool.spawned.Clear();
            }
        }

        private Transform MakeInstance(PrefabPool pool)
        {
            GameObject go = (GameObject)Object.Instantiate(pool.prefab.gameObject);
            go.name = pool.prefab.name;
            go.transform.parent = transform;
            return go.transform;
        }

        // Destroys despawned instances, cullMaxPerPass at a time every cullDelay seconds, down to cullAbove.
        private IEnumerator Cull(PrefabPool pool)
        {
            while (pool.totalCount > pool.cullAbove)
            {
                yield return new WaitForSeconds(pool.cullDelay);
                for (int i = 0; i < pool.cullMaxPerPass && pool.totalCount > pool.cullAbove && pool.despawned.Count > 0; i++)
                {
                    Transform inst = pool.despawned[0];
                    pool.despawned.RemoveAt(0);
                    if (inst != null)
                    {
                        Destroy(inst.gameObject);
                    }
                }
                if (pool.despawned.Count == 0)
                {
                    break;
                }
            }
            pool.culling = false;
        }
    }
}
