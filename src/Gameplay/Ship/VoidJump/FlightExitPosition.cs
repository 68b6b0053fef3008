namespace SYSALIN.Space
{
    /// <summary>
    /// A point of exit inside a destination sector.
    /// </summary>
    public class FlightExitPosition : FlightDestination
    {
        public FlightDestinationSector Sector;
        public UnityEngine.Vector3 Position;

        public FlightExitPosition(FlightDestinationSector sector, UnityEngine.Vector3 position)
        {
            Sector = sector;
            Position = position;
        }
    }
}
