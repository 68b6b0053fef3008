/*
 * Becomes true whenever the local player respawns.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Player;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Conditions
{
    [Serializable]
    public class LocalPlayerRespawn : AbstractScenarioClassifierCondition
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Activate()
        {
            LocalPlayer.LocalPlayerRespawned += OnLocalPlayerRespawn;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Validate()
        {
            IsTrue = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnLocalPlayerRespawn()
        {
            // Each respawn sets the value true again and raises OnConditionChanged. Only Validate
            // clears the value.
            SetValue(true, BuildContext(this));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Deactivate(bool gracefulShutdown)
        {
            // Only removes the static handler.
            LocalPlayer.LocalPlayerRespawned -= OnLocalPlayerRespawn;
        }
    }
}
