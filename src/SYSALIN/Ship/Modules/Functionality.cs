namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// How much of its work a module does: none while unpowered, part of it while powered but
    /// short of the power it wants, all of it while fully powered.
    /// </summary>
    public enum Functionality
    {
        UNPOWERED,
        POWERED_PARTIAL,
        POWERED_FULL,
    }
}
