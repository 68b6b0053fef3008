using System.Collections.Generic;

namespace SYSALIN.Ship.Scanning
{
    /// <summary>
    /// A window of scan results: the flags it reveals and the values it carries for them.
    /// </summary>
    public struct ScanWindow
    {
        public ScanFlags Flags;
        public Dictionary<ScanFlags, int> Meta;

        public bool TryGetMeta(ScanFlags flag, out int value)
        {
            value = 0;
            return Meta != null && Meta.TryGetValue(flag, out value);
        }
    }
}
