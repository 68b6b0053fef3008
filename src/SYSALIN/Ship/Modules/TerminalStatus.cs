namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The condition of a terminal; a flatlined terminal is dead and takes no orders.
    /// </summary>
    public class TerminalStatus
    {
        public bool IsFlatlined;
    }
}
