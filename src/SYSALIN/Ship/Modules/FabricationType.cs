namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The two kinds of work a fabricator does: printing items and recycling them.
    /// </summary>
    public enum FabricationType
    {
        Print,
        Recycle
    }
}
