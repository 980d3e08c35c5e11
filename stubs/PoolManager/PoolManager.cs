// Stand-in for PathologicalGames' PoolManager: the pools by name and a SpawnPool that spawns a prefab by
// Object.Instantiate, despawns an instance by deactivating it, and reuses despawned instances. A pool the
// scene does not hold is made, as the scene's pool object, the first time it is asked for. Prefabs come
// from Resources by name (blank placeholders in the engine stand-in).
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        private readonly Dictionary<string, SpawnPool> _pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName]
        {
            get
            {
                SpawnPool pool;
                if (!_pools.TryGetValue(poolName, out pool) || pool == null)
                {
                    pool = new GameObject(poolName).AddComponent<SpawnPool>();
                    _pools[poolName] = pool;
                }
                return pool;
            }
        }

        internal void Add(SpawnPool pool)
        {
            _pools[pool.poolName] = pool;
        }

        internal void Remove(SpawnPool pool)
        {
            SpawnPool registered;
            if (_pools.TryGetValue(pool.poolName, out registered) && ReferenceEquals(registered, pool))
            {
                _pools.Remove(pool.poolName);
            }
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = string.Empty;

        private readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();
        // Each instance this pool made, with the name of its prefab; and the despawned ones by prefab.
        private readonly Dictionary<Transform, string> _instances = new Dictionary<Transform, string>();
        private readonly Dictionary<string, List<Transform>> _despawned = new Dictionary<string, List<Transform>>();

        private void Awake()
        {
            if (string.IsNullOrEmpty(poolName))
            {
                poolName = gameObject.name;
            }
            PoolManager.Pools.Add(this);
        }

        private void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }

        /// <summary>
        /// Takes a despawned instance of the prefab, or a new copy, puts it under the parent (this pool
        /// when none) and activates it.
        /// </summary>
        public Transform Spawn(string prefabName, Transform parent)
        {
            Transform instance = null;
            List<Transform> despawned;
            if (_despawned.TryGetValue(prefabName, out despawned))
            {
                while (instance == null && despawned.Count > 0)
                {
                    instance = despawned[despawned.Count - 1];
                    despawned.RemoveAt(despawned.Count - 1);
                }
            }
            if (instance == null)
            {
                GameObject prefab;
                if (!_prefabs.TryGetValue(prefabName, out prefab) || prefab == null)
                {
                    prefab = Resources.Load<GameObject>(prefabName);
                    _prefabs[prefabName] = prefab;
                }
                instance = Object.Instantiate(prefab).transform;
                _instances[instance] = prefabName;
            }
            instance.SetParent(parent != null ? parent : transform, false);
            instance.gameObject.SetActive(true);
            return instance;
        }

        /// <summary>
        /// Deactivates an instance this pool spawned and puts it under the parent, ready for reuse.
        /// </summary>
        public void Despawn(Transform instance, Transform parent)
        {
            string prefabName;
            if (instance == null || !_instances.TryGetValue(instance, out prefabName))
            {
                Debug.LogWarning("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " was not spawned by this pool");
                return;
            }
            List<Transform> despawned;
            if (!_despawned.TryGetValue(prefabName, out despawned))
            {
                despawned = new List<Transform>();
                _despawned[prefabName] = despawned;
            }
            if (despawned.Contains(instance))
            {
                return;
            }
            instance.gameObject.SetActive(false);
            instance.SetParent(parent, false);
            despawned.Add(instance);
        }
    }
}
