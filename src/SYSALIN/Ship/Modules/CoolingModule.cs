namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The ship's cooling, fed coolant through its socket.
    /// </summary>
    public class CoolingModule : ColdStartCellModule
    {
    }
}
