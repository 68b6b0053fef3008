namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A trigger volume that belongs to a cell module.
    /// </summary>
    public interface ITrigger_CellModule
    {
        CellModule MyModule { get; }
    }
}
