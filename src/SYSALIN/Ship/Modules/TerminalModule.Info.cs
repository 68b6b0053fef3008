namespace SYSALIN.Ship.Modules
{
    public partial class TerminalModule
    {
        /// <summary>
        /// The terminal's identity; null until the terminal is given one.
        /// </summary>
        [System.NonSerialized] public TerminalInfo TerminalInfo;
    }
}
