namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A module that shields its cluster.
    /// </summary>
    public partial class ShieldModuleCell : CellModule
    {
    }
}
