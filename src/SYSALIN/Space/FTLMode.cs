namespace SYSALIN.Space
{
    /// <summary>
    /// How far the super-cap drive jumps: to the next sector only, or across several.
    /// </summary>
    public enum FTLMode
    {
        OneSector,
        MultiSector
    }
}
