/*
 * Becomes true when the local player takes damage of the configured DamageType.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Player;
using Gameplay.Damage;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Conditions
{
    [Serializable]
    public class LocalPlayerDamageTaken : AbstractScenarioClassifierCondition
    {
        public DamageType DamageType;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Activate()
        {
            LocalPlayer.LocalPlayerDamageTaken += DamageTaken;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Validate()
        {
            // Resets without notifying listeners.
            IsTrue = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DamageTaken(DamageType damageType)
        {
            // Other damage types are ignored, and nothing here sets the value back to false.
            if (damageType == DamageType)
                SetValue(true, BuildContext(this));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Deactivate(bool gracefulShutdown)
        {
            // Only removes the static handler.
            LocalPlayer.LocalPlayerDamageTaken -= DamageTaken;
        }
    }
}
