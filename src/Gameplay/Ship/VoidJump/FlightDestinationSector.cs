using Gameplay.Ship.VoidJump;

namespace SYSALIN.Space
{
    /// <summary>
    /// A whole void sector as the destination.
    /// </summary>
    public class FlightDestinationSector : FlightDestination
    {
        public VoidSpaceSector Sector;

        public FlightDestinationSector(VoidSpaceSector sector)
        {
            Sector = sector;
        }
    }
}
