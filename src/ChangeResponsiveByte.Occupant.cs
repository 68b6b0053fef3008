public partial class ChangeResponsiveByte
{
    public ChangeResponsiveByte()
    {
    }

    /// <summary>
    /// A value that belongs to the given space occupant, to be registered with its space.
    /// </summary>
    public ChangeResponsiveByte(SYSALIN.Space.OrbitObject occupant)
    {
        Occupant = occupant;
    }
}
