namespace SYSALIN
{
    /// <summary>
    /// The map's stability as the game reports it: the zone's phase and the ticks counted toward
    /// its collapse.
    /// </summary>
    public class MapStabilityService
    {
        public static MapStabilityService Get { get; } = new MapStabilityService();

        public int ZonePhase { get; set; }
        public int HadesTicks { get; set; }
    }
}
