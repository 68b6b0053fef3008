using System.Collections.Generic;
using System.Linq;

namespace SYSALIN.Space
{
    public partial class PlayerControlledShip
    {
        /// <summary>
        /// The crew ship's subsystems that are looked up by their type.
        /// </summary>
        public readonly List<ShipSubsystem> Subsystems = new List<ShipSubsystem> { new SurvivorTunnelStat() };

        /// <summary>
        /// The ship's subsystem of the type; null when it has none.
        /// </summary>
        public T GetSubsystem<T>() where T : ShipSubsystem
        {
            return Subsystems.OfType<T>().FirstOrDefault();
        }
    }
}
