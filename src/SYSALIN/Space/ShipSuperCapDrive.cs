namespace SYSALIN.Space
{
    /// <summary>
    /// The ship's faster-than-light drive and the jump mode it is set to.
    /// </summary>
    public class ShipSuperCapDrive
    {
        public FTLMode FTLMode = FTLMode.OneSector;
    }
}
