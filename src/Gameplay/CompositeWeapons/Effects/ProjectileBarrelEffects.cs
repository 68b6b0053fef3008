/*
 * Base class for barrel-driven effects. Start locates the WeaponBarrelProjectile on this object or
 * a parent and subscribes nine virtual handlers to its firing, spin-up and charge-up events, and
 * OnDestroy removes the same handlers. Subclasses override only the handlers they need and extend
 * Start and OnDestroy, calling the base first so that _barrel is assigned before they use it. The
 * base handlers do nothing, so an event a subclass does not override is ignored.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Gameplay.CompositeWeapons.Effects
{
    public abstract class ProjectileBarrelEffects : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Start; subclasses reach the weapon module through it as
        /// _barrel.AssignedModule.
        /// </summary>
        public WeaponBarrelProjectile _barrel;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Start()
        {
            // GetComponentInParent also checks this GameObject; if no barrel is found, the
            // AddListener calls below throw.
            _barrel = GetComponentInParent<WeaponBarrelProjectile>();
            _barrel.OnFire.AddListener(OnFire);
            _barrel.OnFireEngaged.AddListener(OnFireEngaged);
            _barrel.OnFireDissengage.AddListener(OnFireDissengage);
            _barrel.OnSpinupStarted.AddListener(OnSpinUpStart);
            _barrel.OnSpinupUpdated.AddListener(OnSpinUpChanged);
            _barrel.OnSpinupEnded.AddListener(OnSpinUpEnd);
            _barrel.OnChargeupUpdated.AddListener(OnChargeUpChanged);
            _barrel.OnFireStarted.AddListener(OnFireStarted);
            _barrel.OnFireStopped.AddListener(OnFireStopped);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnDestroy()
        {
            // Removal uses the same method groups as Start, and UnityEvent matches them by target
            // and method, so each handler added there is taken off here.
            _barrel.OnFire.RemoveListener(OnFire);
            _barrel.OnFireEngaged.RemoveListener(OnFireEngaged);
            _barrel.OnFireDissengage.RemoveListener(OnFireDissengage);
            _barrel.OnSpinupStarted.RemoveListener(OnSpinUpStart);
            _barrel.OnSpinupUpdated.RemoveListener(OnSpinUpChanged);
            _barrel.OnSpinupEnded.RemoveListener(OnSpinUpEnd);
            _barrel.OnChargeupUpdated.RemoveListener(OnChargeUpChanged);
            _barrel.OnFireStarted.RemoveListener(OnFireStarted);
            _barrel.OnFireStopped.RemoveListener(OnFireStopped);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnChargeUpChanged(float value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnSpinUpStart()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnSpinUpChanged(float value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnSpinUpEnd()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnFireDissengage()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnFireEngaged()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnFire()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnFireStarted()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnFireStopped()
        {
        }
    }
}
