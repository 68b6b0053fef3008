namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Something that fills a cell of a hull's grid.
    /// </summary>
    public interface ModuleCellBase
    {
    }
}
