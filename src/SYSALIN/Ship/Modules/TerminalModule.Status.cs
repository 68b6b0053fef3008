namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The terminal's condition as its users check it.
    /// </summary>
    public partial class TerminalModule
    {
        public readonly TerminalStatus status = new TerminalStatus();
    }
}
