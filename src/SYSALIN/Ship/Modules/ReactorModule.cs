namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The ship's reactor, fed fuel through its socket.
    /// </summary>
    public class ReactorModule : ColdStartCellModule
    {
        /// <summary>
        /// The ship cell the reactor stands in.
        /// </summary>
        public Cell Cell => myShipCell;
    }
}
