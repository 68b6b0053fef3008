/*
 * Passes a destroyable component's death on to its parent orbit object: when the component is
 * killed, the parent records who last damaged the component and then takes a fixed amount of raw
 * damage.
 */
using SYSALIN.Space;
using Unity.Mathematics;
using UnityEngine;
using System.Runtime.CompilerServices;

namespace SYSALIN.Space
{
    public class DestroyableAbstractOrbitObjectDamageMediator : DestroyableComponentEffect
    {
        public float damageToParent = 1.0f;

        public OrbitObject _orbitObjectParent;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Awake()
        {
            base.Awake();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnKilled(DestroyableComponent destroyableComponent)
        {
            base.OnKilled(destroyableComponent);

            // The destroyer is set first, so it is already recorded if the damage below destroys
            // the parent.
            _orbitObjectParent.SetDestroyer(destroyableComponent.lastDamagingPlayer);
            _orbitObjectParent.ApplyRawDamage(damageToParent, _orbitObjectParent);
        }
    }
}
