// Stand-in for PathologicalGames PoolManager's PrefabPool: the pooling options and instances of one
// prefab inside a SpawnPool.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class PrefabPool
    {
        public Transform prefab;
        public SpawnPool spawnPool;
        /// <summary>Instances made (inactive) when the pool is created.</summary>
        public int preloadAmount = 1;
        /// <summary>When on, no more than limitAmount instances exist at once.</summary>
        public bool limitInstances;
        public int limitAmount = 100;
        /// <summary>When on and at the limit, the oldest spawned instance is reused.</summary>
        public bool limitFIFO;
        /// <summary>When on, despawned instances above cullAbove are destroyed cullDelay seconds later.</summary>
        public bool cullDespawned;
        public int cullAbove = 50;
        public int cullDelay = 60;
        public int cullMaxPerPass = 5;

        internal readonly List<Transform> spawned = new List<Transform>();
        internal readonly List<Transform> despawned = new List<Transform>();
        internal bool culling;

        public PrefabPool(Transform prefab)
        {
            this.prefab = prefab;
        }

        public int totalCount
        {
            get { return spawned.Count + despawned.Count; }
        }
    }
}
