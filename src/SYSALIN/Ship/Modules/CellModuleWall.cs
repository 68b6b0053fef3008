namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A wall piece built on a socket; it blocks the rotation of the sockets beside it.
    /// </summary>
    public class CellModuleWall : CellModule
    {
    }
}
