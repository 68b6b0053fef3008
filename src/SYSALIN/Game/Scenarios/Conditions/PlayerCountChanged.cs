/*
 * Becomes true when the number of registered occupants on the player ship changes. The count is
 * checked each time the ship's renderers are invalidated.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Space;
using UnityEngine;

// ReSharper disable InconsistentNaming
namespace SYSALIN.Game.Scenarios.Conditions
{
    [Serializable]
    public class PlayerCountChanged : AbstractScenarioClassifierCondition
    {
        [SerializeField]
        public bool onlyWhenIncreased;
        [SerializeField]
        public bool onlyWhenDecreased;
        /// <summary>
        /// Last seen count; the first check compares against its starting value.
        /// </summary>
        public int currentCount;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Activate()
        {
            PlayerControlledShip.PlatformMeshHandler.OnRenderersInvalidated += OnPlayerCountUpdated;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPlayerCountUpdated()
        {
            if (PlayerControlledShip.Instance != null)
            {
                var playerCount = PlayerControlledShip.Instance.RegisteredOccupants.Length;
                // Example with currentCount 2: a count of 3 fires unless onlyWhenDecreased is set,
                // and 1 fires unless onlyWhenIncreased is set. With both flags set, no change
                // fires, and the value is never set false here.
                if (playerCount > currentCount && !onlyWhenDecreased)
                    SetValue(true, BuildContext(this));

                if (playerCount < currentCount && !onlyWhenIncreased)
                    SetValue(true, BuildContext(this));

                // Stored after the comparisons so the next event measures from this count.
                currentCount = playerCount;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Validate()
        {
            IsTrue = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Deactivate(bool gracefulShutdown)
        {
            PlayerControlledShip.PlatformMeshHandler.OnRenderersInvalidated -= OnPlayerCountUpdated;
        }
    }
}
