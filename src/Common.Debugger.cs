namespace SYSALIN
{
    public static partial class Common
    {
        /// <summary>
        /// While set, the game logs the extra diagnostics meant for debugging sessions.
        /// </summary>
        public static bool DebuggerMode;
    }
}
