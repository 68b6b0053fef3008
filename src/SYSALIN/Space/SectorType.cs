namespace SYSALIN.Space
{
    /// <summary>
    /// The kind of sector an object belongs to; objects of a hazard sector draw NPCs to
    /// investigate them once damaged.
    /// </summary>
    public enum SectorType
    {
        None,
        HazardSector
    }
}
