public partial class ChangeResponsiveBool
{
    public ChangeResponsiveBool()
    {
    }

    /// <summary>
    /// A value that belongs to the given space occupant, to be registered with its space.
    /// </summary>
    public ChangeResponsiveBool(SYSALIN.Space.OrbitObject occupant)
    {
        Occupant = occupant;
    }
}
