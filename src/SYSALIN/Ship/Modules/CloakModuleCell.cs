namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A module that cloaks its cluster.
    /// </summary>
    public class CloakModuleCell : CellModule
    {
    }
}
