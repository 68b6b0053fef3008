using Gameplay.Atmosphere;

namespace Gameplay.Power
{
    public partial class PowerSystem
    {
        /// <summary>
        /// The heat state the power system runs in: its base and current temperature and the power
        /// it runs best at, as whoever drives the system sets them.
        /// </summary>
        [System.NonSerialized]
        public AtmosphereValues AtmosphereValues;
    }
}
