using System.Collections.Generic;
using UnityEngine.Pool;

namespace BufferedEvents.Impacts
{
    public partial class ImpactFXPool
    {
        /// <summary>
        /// The effects taken from the pool and not yet given back.
        /// </summary>
        public readonly HashSet<PoolableImpactFX> _active = new HashSet<PoolableImpactFX>();

        public ImpactFXPool()
        {
        }

        /// <summary>
        /// A pool of copies of the prefab: each copy knows its pool, is switched on when taken
        /// and off when given back, and is destroyed when the pool drops it.
        /// </summary>
        public ImpactFXPool(PoolableImpactFX impactFXToInstantiate)
        {
            _impactFXToInstantiate = impactFXToInstantiate;
            _pool = new ObjectPool<PoolableImpactFX>(
                () =>
                {
                    var item = CreatePooledItem();
                    if (item != null)
                    {
                        item.Initialize(this);
                    }
                    return item;
                },
                item =>
                {
                    _active.Add(item);
                    OnTakeFromPool(item);
                },
                item =>
                {
                    _active.Remove(item);
                    OnReturnedToPool(item);
                },
                item =>
                {
                    _active.Remove(item);
                    OnDestroyPoolObject(item);
                },
                true, _defaultPoolSize, _maxPoolSize);
        }

        /// <summary>
        /// Gives every effect still out back to the pool.
        /// </summary>
        public void ReleaseAll()
        {
            foreach (var item in new List<PoolableImpactFX>(_active))
            {
                if (item != null)
                {
                    Release(item);
                }
            }
            _active.Clear();
        }
    }
}
