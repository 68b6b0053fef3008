/*
 * Static helpers for the fabricator cover tier-based timings read from TimeConstants, a socket
 * state shortcut, animator speed matching and blank crate detection. They also provide per-item
 * recycle and learn checks against the inventory, the FabricatorTerminal and the loaded title
 * data. Every timing indexes a per-tier table with the fabricator's CurrentTier, which must lie
 * inside that table.
 */
using System;
using System.Linq;
using Code.Utilities;
using Gameplay.Carryables;
using SYSALIN.Game;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using Opsive.UltimateCharacterController.Inventory;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.CompilerServices;
using UI.Fabricator;

namespace Gameplay.Factory
{
    public static class CarryableFactoryUtils
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetSocketState(CarryablesSocket socket, bool isInput, bool isOutput, SocketState state)
        {
            // Always passes false for the second and fourth flags and Unavailable for the first
            // socket state, so only the last state varies.
            socket.SetSocketState(isInput, false, isOutput, false, SocketState.Unavailable, state, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float GetRecycleAnimationDuration(CarryableFactoryProcessState state,
            FabricatorModule fabricator)
        {
            float duration = 0f;

            // Waiting and Finishing both give the tier's wait duration, and every other state
            // gives 0.
            switch (state)
            {
                case CarryableFactoryProcessState.Waiting:
                    duration = TimeConstants.FabricatorTierWaitDuration[fabricator.CurrentTier];
                    break;
                case CarryableFactoryProcessState.Finishing:
                    duration = TimeConstants.FabricatorTierWaitDuration[fabricator.CurrentTier];
                    break;
            }

            return duration;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float GetTotalRecycleAnimationDuration(FabricatorModule fabricator)
        {
            return TimeConstants.FabricatorTierWaitDuration[fabricator.CurrentTier];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float GetCopierAnimationDuration(CarryableFactoryProcessState state,
            FabricatorModule fabricator)
        {
            float windupDuration = TimeConstants.FabricatorTierWindupDuration[fabricator.CurrentTier];
            float waitDuration = TimeConstants.FabricatorTierWaitDuration[fabricator.CurrentTier];
            float windDownDuration = TimeConstants.FabricatorTierPrintWindDownDuration;

            float duration = 0f;

            switch (state)
            {
                case CarryableFactoryProcessState.Waiting:
                    // This is the wait time minus windup and wind-down: with windup 2, wait 10 and
                    // wind-down 1 the copier waits 7 seconds. Finishing and other states give 0.
                    duration = waitDuration - (windupDuration + windDownDuration);
                    break;
                case CarryableFactoryProcessState.Finishing:
                    break;
            }

            return duration;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float GetTotalCopierAnimationDuration(FabricatorModule fabricator)
        {
            // The sum of all three phases, which is 13 seconds with the figures above.
            return TimeConstants.FabricatorTierWindupDuration[fabricator.CurrentTier] +
                   TimeConstants.FabricatorTierWaitDuration[fabricator.CurrentTier] +
                   TimeConstants.FabricatorTierPrintWindDownDuration;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void TriggerAnimatorState(Animator animator, string triggerName, float goalDuration)
        {
            // Get the index of the target state to be triggered
            int targetStateIndex = Animator.StringToHash(triggerName);

            // Get the length of the target state
            float targetStateDuration = 0f;
            // A length is found only if some layer is already in the state named like the trigger;
            // otherwise it stays 0.
            for (int i = 0; i < animator.layerCount; i++)
            {
                if (animator.GetCurrentAnimatorStateInfo(i).shortNameHash == targetStateIndex)
                {
                    targetStateDuration = animator.GetCurrentAnimatorStateInfo(i).length;
                    break;
                }
            }

            // Playback is scaled so the clip fits goalDuration: a 2 s clip with a 4 s goal gives
            // speed 0.5. With no matching state the speed is 1.
            var speed = targetStateDuration > 0f ? targetStateDuration / goalDuration : 1f;

            // The animator needs a float parameter named after the trigger plus Speed, and it is
            // set before the trigger fires.
            animator.SetFloat($"{triggerName}Speed", speed);

            animator.SetTrigger(triggerName);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool IsBlankCrate(GUIDUnion payloadContainerGuid)
        {
            // True only for the two fixed container guids parsed here.
            var isBlankCrate =
                (payloadContainerGuid.Equals(GUIDUnion.Parse("b219fb1fc89f18f4ca438b6c7a028aab")) ||
                 payloadContainerGuid.Equals(GUIDUnion.Parse("acf264a9612433d4c9e9d3612a7d4960")));
            return isBlankCrate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetItemLearnability(GUIDUnion itemGuid, out bool canBeRecycled, out bool isLearnable,
            out bool isLearned)
        {
            // An item already pending recycling reports not recyclable, not learnable and learned,
            // before any other check runs.
            if (FabricatorTerminal.Instance.pendingRecyclingObjects.Contains(itemGuid))
            {
                canBeRecycled = false;
                isLearnable = false;
                isLearned = true;
                return;
            }

            var recyclingAllowed = !InventoryManager.Instance.soldObjectGuids.Contains(itemGuid);
            var isAlreadyLearned = InventoryManager.Instance.allPlayerOwnedObjectsBuffer.Contains(itemGuid);
            // Without title data the same three outputs are returned, and an error is logged.
            if (PlayFabTitleData.Instance == null)
            {
                Debug.LogError("PlayFabTitleData.Instance is null");
                isLearnable = false;
                isLearned = true;
                canBeRecycled = false;
                return;
            }

            // Otherwise the item is recyclable unless sold, learnable when listed in the title
            // data's recyclable objects, and learned when it is in the owned-objects buffer.
            var learnable = PlayFabTitleData.Instance.client_RecyclableObjects.Contains(itemGuid);
            canBeRecycled = recyclingAllowed;
            isLearnable = learnable;
            isLearned = isAlreadyLearned;
        }
    }
}
