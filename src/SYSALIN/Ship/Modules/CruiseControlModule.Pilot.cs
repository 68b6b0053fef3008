using UnityEngine.Events;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The cruise control as the pilot meets it: leaving cruise when the pilot steers, whether the
    /// pilot thrusts, and the cruise status the pilot's display shows.
    /// </summary>
    public partial class CruiseControlModule
    {
        /// <summary>
        /// Whether cruising is on, as a display shows it: told true or false on each change of the
        /// velocity lock.
        /// </summary>
        public class CruiseModeStatus
        {
            public readonly UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        }

        private CruiseModeStatus _cruiseModeStatus;

        /// <summary>
        /// True while the pilot thrusts.
        /// </summary>
        public bool IsUsingThrust;

        public CruiseModeStatus cruiseModeStatus
        {
            get
            {
                if (_cruiseModeStatus == null)
                {
                    _cruiseModeStatus = new CruiseModeStatus();
                    VelocityLocked?.Subscribe(locked => _cruiseModeStatus.onValueChanged.Invoke(locked));
                }

                return _cruiseModeStatus;
            }
        }

        /// <summary>
        /// Turns cruising off if it is on.
        /// </summary>
        public void ExitCruiseIfActive()
        {
            if (VelocityLocked)
            {
                EnableCruiseControl(false);
            }
        }

        public void UseThrust(bool isThrusting)
        {
            IsUsingThrust = isThrusting;
        }
    }
}
