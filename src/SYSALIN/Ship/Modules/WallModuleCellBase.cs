namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A wall module: it fills a wall socket.
    /// </summary>
    public class WallModuleCellBase : CellModule
    {
    }
}
