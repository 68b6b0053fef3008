/*
 * Wraps a UnityEngine.Pool.ObjectPool of impact effect objects. Get, Release and Dispose pass
 * straight through to _pool, so _pool must be assigned before any of them is called. The remaining
 * methods create, activate, deactivate and destroy the pooled GameObjects, in the shapes of the
 * pool's callbacks, with _impactFXToInstantiate as the template.
 */
using Opsive.UltimateCharacterController.AI;
using UnityEngine;
using UnityEngine.Pool;

namespace BufferedEvents.Impacts
{
    public partial class ImpactFXPool
    {
        public int _defaultPoolSize = 2;
        public int _maxPoolSize = 10;
        public PoolableImpactFX _impactFXToInstantiate;
        public ObjectPool<PoolableImpactFX> _pool;

        public ObjectPool<PoolableImpactFX> Pool
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _pool;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Release(PoolableImpactFX poolObject)
        {
            _pool.Release(poolObject);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PoolableImpactFX Get()
        {
            return _pool.Get();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PoolableImpactFX CreatePooledItem()
        {
            // Without a prefab, a bare GameObject named ImpactFX is created and given the
            // component.
            if (_impactFXToInstantiate == null)
            {
                var go = new GameObject("ImpactFX");
                return go.AddComponent<PoolableImpactFX>();
            }
            
            // Otherwise the whole prefab GameObject is cloned and the PoolableImpactFX on the
            // clone is returned, so each pooled item is its own scene object.
            return GameObject.Instantiate(_impactFXToInstantiate.gameObject).GetComponent<PoolableImpactFX>();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnReturnedToPool(PoolableImpactFX poolObject)
        {
            // Deactivating the object fires the effect's OnDisable, which clears its pending
            // release time.
            poolObject.gameObject.SetActive(false);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnTakeFromPool(PoolableImpactFX poolObject)
        {
            // Activating the object fires OnEnable, which restarts the manual release timer when
            // that mode is on.
            poolObject.gameObject.SetActive(true);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnDestroyPoolObject(PoolableImpactFX poolObject)
        {
            GameObject.Destroy(poolObject.gameObject);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            _pool.Dispose();
        }
    }
}
