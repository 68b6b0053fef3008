namespace SYSALIN.Ship.Scanning
{
    /// <summary>
    /// The size class a signature reads as on scanners; Off gives no reading.
    /// </summary>
    public enum SpacecraftType
    {
        Off,
        SmallShip,
        MediumShip,
        LargeShip
    }
}
