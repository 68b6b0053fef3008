using SYSALIN.Ship.Status;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The cruise control as the helm drives it: the module's place in the ship, switching
    /// cruising on and off, and the speed and direction it holds taken from the pilot's input.
    /// </summary>
    public partial class CruiseControlModule
    {
        /// <summary>
        /// Switches cruising, which is the locked velocity of the module.
        /// </summary>
        public class CruisingModeSwitch
        {
            private readonly CruiseControlModule module;

            public CruisingModeSwitch(CruiseControlModule module)
            {
                this.module = module;
            }

            public bool CruisingModeEnabled
            {
                get => module.VelocityLocked;
                set
                {
                    if (module.VelocityLocked != null)
                        module.VelocityLocked.SetBoolState(value);
                }
            }
        }

        private CruisingModeSwitch cruisingModeController;

        /// <summary>
        /// The module as a node of its ship, through which it reaches the ship.
        /// </summary>
        public CellModule Node => this;

        public CruisingModeSwitch CruisingModeController => cruisingModeController ??= new CruisingModeSwitch(this);

        /// <summary>
        /// Takes the velocity to hold from the pilot's translation input: its direction, and its
        /// length scaled by the thrust factor (unscaled when the factor is unset).
        /// </summary>
        public void ExtractSpeedAndDirectionFromInput(Vector3 translationInput)
        {
            var factor = TweakFactorThrust > 0f ? TweakFactorThrust : 1f;
            targetLockedVelocity = translationInput * factor;
        }

        /// <summary>
        /// The reasons that hold cruising off now, one flag each.
        /// </summary>
        public CruisingModeStatus cruisingModeDisablers = CruisingModeStatus.None;

        /// <summary>
        /// Holds cruising off for the given reason: the velocity lock is let go.
        /// </summary>
        public void AddCruisingModeDisabler(CruisingModeStatus reason)
        {
            cruisingModeDisablers |= reason;
            if (VelocityLocked != null)
            {
                VelocityLocked.Value = false;
            }
        }

        /// <summary>
        /// Forgets every reason that held cruising off.
        /// </summary>
        public void ClearCruisingModeDisablers()
        {
            cruisingModeDisablers = CruisingModeStatus.None;
        }
    }
}
