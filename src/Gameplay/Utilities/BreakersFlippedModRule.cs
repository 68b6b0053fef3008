/*
 * Condition that holds while the protected power system is not online. OnInitialize subscribes to
 * OnSystemOnline, and each time it fires the owning StatMod is asked to update its condition.
 * OnDestroy unsubscribes.
 */
using SYSALIN.Ship;
using SYSALIN.Ship.Repair;
using Gameplay.CompositeWeapons;
using Gameplay.Power;
using Opsive.UltimateCharacterController.Networking.Game;
using Steamworks;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Gameplay.Utilities {
    [System.Serializable]
    public class BreakersFlippedModRule : ModDynamicCondition {
        public ProtectedPowerSystem protectedPowerSystem;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnInitialize() {
            // Init must have set RuleOwner first, because the handler uses it.
            protectedPowerSystem.OnSystemOnline += OnBreakerUpdate;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnBreakerUpdate(bool val)
        {
            // The event's bool is ignored; the owner is simply told to update.
            RuleOwner.UpdateCondition();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDestroy() {
            protectedPowerSystem.OnSystemOnline -= OnBreakerUpdate;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool ShouldApply() {
            // Reads IsOnline at the time of the call, so the result follows the system's current
            // state.
            return !protectedPowerSystem.IsOnline();
        }
    }
}
