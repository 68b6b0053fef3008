using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    public partial class CellModule
    {
        /// <summary>
        /// When the module last turned on (Time.time); negative while it has not.
        /// </summary>
        [System.NonSerialized] public float poweredOnSince = -1f;

        /// <summary>
        /// Unpowered while off; partial while on but short of the power it wants; full otherwise.
        /// </summary>
        public Functionality CurrentFunctionality
        {
            get
            {
                if (_currentState != ModuleState.On || PowerDrain == null)
                {
                    return Functionality.UNPOWERED;
                }
                return PowerDrain.degraded ? Functionality.POWERED_PARTIAL : Functionality.POWERED_FULL;
            }
        }

        /// <summary>
        /// Milliseconds since the module turned on (0 while off), as a timeline position for the
        /// sounds that follow its power state.
        /// </summary>
        public float ShipModulePowerHandlerElapsedTime =>
            _currentState == ModuleState.On && poweredOnSince >= 0f ? (Time.time - poweredOnSince) * 1000f : 0f;
    }
}
