using System.Collections.Generic;
using SYSALIN;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Hands out one spawn pool per asset key, made on first request.
    /// </summary>
    public class SpaceObjectPoolManager
    {
        public static SpaceObjectPoolManager Instance { get; } = new SpaceObjectPoolManager();

        public readonly Dictionary<object, SpaceObjectPool> pools = new Dictionary<object, SpaceObjectPool>();

        public SpaceObjectPool GetPooledPrefabForAssetId(object assetId)
        {
            if (assetId == null)
            {
                return new SpaceObjectPool(null);
            }
            if (!pools.TryGetValue(assetId, out var pool))
            {
                pool = new SpaceObjectPool(assetId as AbstractCloneStarObject);
                pools[assetId] = pool;
            }
            return pool;
        }
    }

    /// <summary>
    /// Spawns instances of one prefab.
    /// </summary>
    public class SpaceObjectPool
    {
        public readonly AbstractCloneStarObject prefab;

        public SpaceObjectPool(AbstractCloneStarObject prefab)
        {
            this.prefab = prefab;
        }

        /// <summary>
        /// Makes an instance at the given place; null when the pool has no prefab.
        /// </summary>
        public PooledSpawn GetInstanceSpawn(Vector3 position, Quaternion rotation)
        {
            if (prefab == null)
            {
                return null;
            }
            var instance = Object.Instantiate(prefab, position, rotation);
            if (instance == null)
            {
                return null;
            }
            return new PooledSpawn { controller = instance };
        }
    }

    /// <summary>
    /// One spawned instance: its controller.
    /// </summary>
    public class PooledSpawn
    {
        public AbstractCloneStarObject controller;
    }
}
