namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// How whole a ship's hull is.
    /// </summary>
    public enum HullIntegrity
    {
        Intact,
        Damaged,
        Critical
    }
}
