/*
 * Sets its value from the platform the local player moves to, with one flag per kind of
 * destination: open space, the player's own ship, or a wreck. Activate subscribes PlatformChange
 * to a static event, and Deactivate removes it.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Space;
using Gameplay.SpacePlatforms;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Conditions
{
    [Serializable]
    public class LocalPlayerChangedPlatform : AbstractScenarioClassifierCondition
    {
        public bool ActivateEnteringPlayerShip;
        public bool ActivateEnteringWreck;
        public bool ActivateEnteringSpace;

        public PlayerControlledShip playerShip;
        public SpacePlatform currentPlatform;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Activate()
        {
            LocalPlayerController.LocalPlayerChangedPlatforms += PlatformChange;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Validate()
        {
            // Only unsubscribes and clears listeners; IsTrue keeps its previous value.
            Deactivate(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Deactivate(bool gracefulShutdown)
        {
            LocalPlayerController.LocalPlayerChangedPlatforms -= PlatformChange;
            base.Deactivate(gracefulShutdown);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PlatformChange(SpacePlatform newPlatform)
        {
            // A null platform means open space. The flag itself is written, so a false flag sets
            // the condition false.
            if (newPlatform == null)
            {
                SetValue(ActivateEnteringSpace, BuildContext(this));
            }
            else if (newPlatform is HarvestingShip)
            {
                // Entering a HarvestingShip counts only if it shares a GameObject with playerShip.
                // Other ships leave the value unchanged, as do platform types other than those
                // checked here.
                if (playerShip != null && newPlatform.gameObject == playerShip.gameObject)
                    SetValue(ActivateEnteringPlayerShip, BuildContext(this));
            }
            else if (newPlatform is Wreck)
            {
                SetValue(ActivateEnteringWreck, BuildContext(this));
            }
        }
    }
}
