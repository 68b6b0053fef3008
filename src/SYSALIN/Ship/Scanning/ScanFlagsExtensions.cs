namespace SYSALIN.Ship.Scanning
{
    /// <summary>
    /// Questions asked of a set of <see cref="ScanFlags"/>.
    /// </summary>
    public static class ScanFlagsExtensions
    {
        /// <summary>
        /// True once the object has been scanned, so the crew knows what it is.
        /// </summary>
        public static bool HasIdentity(this ScanFlags flags)
        {
            return (flags & ScanFlags.Scanned) != 0;
        }
    }
}
