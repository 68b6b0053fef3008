namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The ship's reactor, fed fuel through its socket.
    /// </summary>
    public class ReactorModule : ColdStartCellModule
    {
    }
}
