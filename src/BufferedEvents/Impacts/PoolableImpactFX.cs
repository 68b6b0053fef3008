/*
 * Base component for pooled impact effects that can return themselves to the ImpactFXPool they
 * came from. In manual-duration mode, enabling the object stamps a release time of now plus the
 * configured duration, and EvaluateReleasingFromPool releases the object once that time is
 * reached. ForceRelease releases without the time check.
 */
using Opsive.UltimateCharacterController.Character;
using UnityEngine;

namespace BufferedEvents.Impacts
{
    /// <summary>
    /// Poolable FX.
    /// </summary>
    public abstract class PoolableImpactFX : MonoBehaviour
    {
        [Tooltip("If checked, the effect will be disabled and sent back to the pool of effects when the user defines it. Else, when the effect ends.")]
        [SerializeField] public bool IsDurationManuallyDefined;
        [SerializeField] public float _manuallyDefinedEffectDuration;

        public ImpactFXPool _pool;
        public float _manualReleaseTimeStamp;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Initialize(ImpactFXPool pool)
        {
            _pool = pool;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void OnEnable()
        {
            // Example: an effect enabled at Time.time 12.0 with a duration of 1.5 gets a stamp of
            // 13.5.
            if (IsDurationManuallyDefined) _manualReleaseTimeStamp = Time.time + _manuallyDefinedEffectDuration;
        }

        /// <summary>
        /// Back in the pool: no release is pending.
        /// </summary>
        public virtual void OnDisable()
        {
            _manualReleaseTimeStamp = 0f;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void ReleaseFromPool()
        {
            // An effect that was never given a pool is destroyed outright instead of being
            // returned.
            if (_pool == null)
            {
                Destroy(this.gameObject);
                return;
            }
            _pool.Release(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool EvaluateReleasingFromPool()
        {
            if (IsDurationManuallyDefined)
            {
                // The check is inclusive, so at exactly 13.5 the effect is released. With manual
                // mode off, this method returns false and does nothing.
                if (Time.time >= _manualReleaseTimeStamp)
                {
                    ReleaseFromPool();
                    return true;
                }
                return false;
            }
            return false;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ForceRelease()
        {
            ReleaseFromPool();
        }
    }
}
