using System;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The void drive as a light source of its zone: it is lit by the zone's power once it
    /// registers, and registers when its charge can rise.
    /// </summary>
    public partial class VoidDriveModule
    {
        /// <summary>
        /// Handlers told true when the drive's start is done.
        /// </summary>
        [NonSerialized]
        public readonly EventVariable<Action<bool>> _startInit = new EventVariable<Action<bool>>();

        [NonSerialized]
        private PowerLightSources _ownLightSources;

        /// <summary>
        /// The light sources of the drive's zone; its own set when it stands in none.
        /// </summary>
        public PowerLightSources PowerLightSources
        {
            get
            {
                var zone = GetComponentInParent<CellZone>();
                if (zone != null)
                {
                    return zone.powerLightSources ??= new PowerLightSources();
                }

                return _ownLightSources ??= new PowerLightSources();
            }
        }

        /// <summary>
        /// Adds the drive to its zone's powered light sources, or takes it out.
        /// </summary>
        public void RegisterAsPoweredLightSource(bool isPowered)
        {
            if (isPowered)
            {
                PowerLightSources.Add(this);
            }
            else
            {
                PowerLightSources.Remove(this);
            }
        }

        /// <summary>
        /// Runs the action when the condition holds.
        /// </summary>
        public void ActiveStateAction(Func<bool> condition, Action action)
        {
            if (condition())
            {
                action();
            }
        }
    }
}
