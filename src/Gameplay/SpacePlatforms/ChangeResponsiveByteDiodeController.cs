/*
 * Lights exactly one diode in a list, the one at the index given by the observed byte, and powers
 * off the one lit before. While blocked, every diode shows the same colour, negative or off
 * depending on negativeWhenBlocked. The base class calls UpdateAvailability and then UpdateState
 * on Start, and again on each change of either value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Client.Ship.Views;
using Code.Utilities.Attributes;
using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    public class ChangeResponsiveByteDiodeController : ChangeResponsiveByteObserver
    {
        [SerializeField] public List<Diode> targetDiodes;
        [SerializeField] [BoolToggleButtons("Blocked Diodes are Negative Color", "Blocked Diodes are Off")]
        public bool negativeWhenBlocked = true;

        /// <summary>
        /// Index of the diode currently lit, or -1 when none is.
        /// </summary>
        public int currentActiveDiodeIndex = -1;

        public override void UpdateState(byte value)
        {
            if (!isBlocked)
            {
                // Quickly deactivate previously active diodes
                if (value >= 0)
                {
                    // Guards against -1 and against an index left past the end of a list that has
                    // since shrunk.
                    if (currentActiveDiodeIndex >= 0 && currentActiveDiodeIndex < targetDiodes.Count)
                    {
                        targetDiodes[currentActiveDiodeIndex].SetColor(DiodeSetting.ColorState.PowerOff);
                        targetDiodes[currentActiveDiodeIndex].SetAnimation(DiodeSetting.AnimState.Constant);
                    }
                }
            
                // Activate the new diode if within range
                if (value >= 0 && value < targetDiodes.Count)
                {
                    // Example with four diodes: a value of 2 has already switched off the old
                    // diode and lands here, lighting diode 2 in the positive colour and storing 2.
                    // A value of 7 skips this branch and stores -1, leaving none lit.
                    targetDiodes[value].SetColor(DiodeSetting.ColorState.Positive);
                    targetDiodes[value].SetAnimation(DiodeSetting.AnimState.Constant);
                    currentActiveDiodeIndex = value;
                }
                else if (value >= targetDiodes.Count)
                {
                    // Just reset if out of bounds
                    currentActiveDiodeIndex = -1;
                }
            }
            else
            {
                // The stored index is kept while blocked, so the update after unblocking can
                // switch that diode off again.
                foreach (Diode d in targetDiodes)
                {
                    d.SetAnimation(DiodeSetting.AnimState.Constant);
                    d.SetColor(negativeWhenBlocked ? DiodeSetting.ColorState.Negative : DiodeSetting.ColorState.PowerOff);
                }
            }
        }

        /// <summary>
        /// Unblocking reapplies the current value so the right diode lights again.
        /// </summary>
        public override void UpdateAvailability(bool b)
        {
            if (isBlocked)
            {
                foreach (Diode d in targetDiodes)
                {
                    d.SetAnimation(DiodeSetting.AnimState.Constant);
                    d.SetColor(negativeWhenBlocked ? DiodeSetting.ColorState.Negative : DiodeSetting.ColorState.PowerOff);
                }
            }
            else
            {
                UpdateState(ObservedValue.Value);
            }
        }
    }
}
