/*
 * Condition that holds while the ship engine is boosted. The owning StatMod is asked to update on
 * each boosted state change, and the subscription is removed in OnDestroy.
 */
using Code.Utilities.Attributes;
using Gameplay.Ship;
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Network;
using SYSALIN.Ship;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Object;
using UnityEngine;

namespace Gameplay.Utilities
{
    [System.Serializable]
    public class ThrusterBoosterModRule : ModDynamicCondition
    {
        public ShipEngine shipEngine;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnInitialize()
        {
            shipEngine.OnBoostedStateChanged += OnBoosterChanged;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnBoosterChanged()
        {
            // The owner is asked to update, which reads the boosted flag again.
            RuleOwner.UpdateCondition();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDestroy()
        {
            shipEngine.OnBoostedStateChanged -= OnBoosterChanged;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool ShouldApply()
        {
            // Read at call time, so the result follows the engine's current flag.
            return shipEngine.boosted;
        }
    }
}
