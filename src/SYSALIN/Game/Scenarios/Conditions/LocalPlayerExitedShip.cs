/*
 * Becomes true when the local player leaves the ship and the player's jetpack state matches
 * hasJetpack.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Player;
using SYSALIN.Ship;
using UnityEngine;
// ReSharper disable InconsistentNaming

namespace SYSALIN.Game.Scenarios.Conditions
{
    [Serializable]
    public class LocalPlayerExitedShip : AbstractScenarioClassifierCondition
    {
        [SerializeField]
        public bool hasJetpack;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Activate()
        {
            LocalPlayer.LocalPlayerExitedShip += OnObjectEnteredSpace;
            
            // If the local player already has an avatar at activation, the handler runs at once,
            // so the condition can be met without waiting for the next exit event.
            if (Player.Player.Local is { LocalAvatar: not null })
                OnObjectEnteredSpace(Player.Player.Local.LocalAvatar);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Deactivate(bool gracefulShutdown)
        {
            LocalPlayer.LocalPlayerExitedShip -= OnObjectEnteredSpace;
            base.Deactivate(gracefulShutdown);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnObjectEnteredSpace(IEnvironmentalObject environmentalObject)
        {
            // The passed object is not inspected; only LocalPlayer.InJetpack decides. A mismatch
            // leaves the value unchanged.
            if (LocalPlayer.InJetpack == hasJetpack)
            {
                SetValue(true, BuildContext(this));
                return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Validate()
        {
            IsTrue = false;
        }
    }
}
