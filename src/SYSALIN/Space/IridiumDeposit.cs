namespace SYSALIN.Space
{
    /// <summary>
    /// An iridium deposit in a sector: an orbit object that gets a marker on the sector map.
    /// </summary>
    public class IridiumDeposit : OrbitObject
    {
    }
}
