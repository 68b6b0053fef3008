namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A Pandora module.
    /// </summary>
    public class PandoraModuleCell : CellModule
    {
    }
}
