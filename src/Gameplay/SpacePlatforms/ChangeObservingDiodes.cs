/*
 * Drives a list of diodes from an observed on/off flag, giving every diode one inspector-chosen
 * colour and animation for on, another for off and a third while blocked. The base class
 * subscribes UpdateState to the flag's changes and calls it once on Start with the current value.
 * The blocker is read on each call rather than watched, so a change to the blocker alone leaves
 * the diodes as they are until the flag next changes.
 */
using System;
using SYSALIN.Client.Ship.Views;
using Code.Utilities.Attributes;
using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    [Serializable]
    public class ChangeObservingDiodes : ChangeObservingObject
    {
        /// <summary>
        /// What diode state to use when the associated var is ON.
        /// </summary>
        [SerializeField] public DiodeSetting.ColorState switchedOnColor = DiodeSetting.ColorState.Positive;
        [SerializeField] public DiodeSetting.AnimState switchedOnAnimation = DiodeSetting.AnimState.Constant;
        /// <summary>
        /// What diode state to use when the associated var is OFF.
        /// </summary>
        [SerializeField] public DiodeSetting.ColorState switchedOffColor = DiodeSetting.ColorState.Negative;
        [SerializeField] public DiodeSetting.AnimState switchedOffAnimation = DiodeSetting.AnimState.SlowBlink;
        /// <summary>
        /// What diode state to use when the associated var is BLOCKED.
        /// </summary>
        [SerializeField] public DiodeSetting.ColorState unavailableColor = DiodeSetting.ColorState.PowerOff;
        [SerializeField] public DiodeSetting.AnimState unavailableAnimation = DiodeSetting.AnimState.Constant;
        /// <summary>
        /// All diodes controlled by the same observedValue.
        /// </summary>
        [SerializeField]
        public System.Collections.Generic.List<Diode> diodes;

        public override void Awake()
        {
            base.Awake();
        }

        /// <summary>
        /// Blocking wins over the flag: while isBlocked is true the value of b is ignored and every
        /// diode gets the unavailable pair.
        /// </summary>
        public override void UpdateState(bool b)
        {
            if (!isBlocked)
            {
                foreach (Diode diode in diodes)
                {
                    // SetState takes colour and animation as ints, so the enum values are cast.
                    // Both choices use the same b, so on always pairs switchedOnColor with
                    // switchedOnAnimation.
                    diode.SetState(
                        b ? 
                            (int)switchedOnColor : 
                            (int)switchedOffColor
                        ,
                        b ? 
                            (int)switchedOnAnimation : 
                            (int)switchedOffAnimation
                    );
                }
            }
            else
            {
                foreach (Diode diode in diodes)
                {
                    diode.SetState(
                        (int)unavailableColor, 
                        (int)unavailableAnimation
                    );
                }
            }
        }

        public override string ToString()
        {
            return $"{base.ToString()}, switchedOnColor = {switchedOnColor}, switchedOnAnimation = {switchedOnAnimation}, switchedOffColor = {switchedOffColor}, switchedOffAnimation = {switchedOffAnimation}, unavailableColor = {unavailableColor}, unavailableAnimation = {unavailableAnimation}";
        }
    }
}
