namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A module that siphons from its surroundings; it turns on quietly, without the boot log.
    /// </summary>
    public class Siphon : CellModule
    {
    }
}
