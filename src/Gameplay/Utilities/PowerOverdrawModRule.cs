/*
 * Condition that holds while the power system's cell is in Overload or Brownout. The owning
 * StatMod is asked to update whenever the power draws change.
 */
using Gameplay.Power;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Gameplay.Utilities {
    [Serializable]
    public class PowerOverdrawModRule : ModDynamicCondition {
        public PowerSystem powerSystem;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnInitialize() {
            powerSystem.OnPowerDrawsChanged += OnPowerStateRefresh;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPowerStateRefresh()
        {
            // The event carries no data; the owner is simply asked to update.
            RuleOwner.UpdateCondition();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDestroy() {
            powerSystem.OnPowerDrawsChanged -= OnPowerStateRefresh;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool ShouldApply()
        {
            var state = powerSystem.PowerCell.State;
            // Every other power state, including any not named here, makes the rule not apply.
            if (state == PowerState.Overload || state == PowerState.Brownout)
            {
                return true;
            }else
            {
                return false;
            }
        }
    }
}
