/*
 * Condition that holds while the void drive is charging. Each engine activation change asks the
 * owning StatMod to update.
 */
using SYSALIN.Network;
using System.Runtime.CompilerServices;
using Code.Utilities.Attributes;
using UI.ObjectMarker;
using UnityEngine;
using SYSALIN.Ship.Modules;
using System;

namespace Gameplay.Utilities
{
    [System.Serializable]
    public class VoidDriveChargingModRule : ModDynamicCondition
    {
        public VoidDriveModule voidEngine;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnInitialize()
        {
            // With no drive assigned, nothing is subscribed.
            if (voidEngine != null)
                voidEngine.EngineActivationChanged += ImpulseDriveEngineStateChanged;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ImpulseDriveEngineStateChanged(VoidDriveModule drive, int engine, bool state)
        {
            RuleOwner.UpdateCondition();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDestroy()
        {
            if (voidEngine != null)
                voidEngine.EngineActivationChanged -= ImpulseDriveEngineStateChanged;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool ShouldApply()
        {
            // Reads IsCharging on the assigned drive at call time.
            return voidEngine.IsCharging;
        }
    }
}
