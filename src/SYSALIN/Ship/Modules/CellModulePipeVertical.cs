namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A vertical pipe built on a socket; like a wall, it blocks the rotation of the sockets
    /// beside it.
    /// </summary>
    public class CellModulePipeVertical : CellModule
    {
    }
}
