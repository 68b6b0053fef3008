/*
 * Becomes true once each time the local avatar's oxygen falls to or below oxygenThreshold.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Player;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Conditions
{
    [Serializable]
    public class LocalPlayerLowEVAOxygen : AbstractScenarioClassifierCondition
    {
        [SerializeField]
        public float oxygenThreshold;

        /// <summary>
        /// Latch that stops repeated firing while oxygen stays low. It re-arms when oxygen returns
        /// to the threshold or above.
        /// </summary>
        public bool eventThrown;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Activate()
        {
            ToolsManager.LifeformOxygenDepositChanged += LifeformOxygenDepositChanged;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Deactivate(bool gracefulShutdown)
        {
            ToolsManager.LifeformOxygenDepositChanged -= LifeformOxygenDepositChanged;
            base.Deactivate(gracefulShutdown);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LifeformOxygenDepositChanged(Ship.Object.ILifeform lifeform, float oxygenAmount)
        {
            if (lifeform == (object)LocalPlayer.LocalAvatar)
            {
                // Example with a threshold of 20: a reading of 25 re-arms, 15 fires and latches,
                // and 10 does nothing. A reading of exactly 20 re-arms without firing, because
                // equality takes this branch first.
                if (oxygenAmount >= oxygenThreshold)
                    eventThrown = false;
                else if (oxygenAmount <= oxygenThreshold && !eventThrown)
                {
                    SetValue(true, BuildContext(this));
                    eventThrown = true;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Validate()
        {
            IsTrue = false;
        }
    }
}
