namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// What identifies a terminal: its reference.
    /// </summary>
    public class TerminalInfo
    {
        /// <summary>
        /// A terminal's reference, by its id text.
        /// </summary>
        public class Reference
        {
            public string IdString;
        }

        public readonly Reference TerminalReference = new Reference();
    }
}
