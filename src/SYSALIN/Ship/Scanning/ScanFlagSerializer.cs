using System.Collections.Generic;
using SYSALIN.Space;

namespace SYSALIN.Ship.Scanning
{
    /// <summary>
    /// Packs scan results for the network: the objects' view ids and their flags, in the same
    /// order.
    /// </summary>
    public static class ScanFlagSerializer
    {
        /// <summary>
        /// The view ids and flags of every scanned object that has a view.
        /// </summary>
        public static (List<int>, List<byte>) SerializeScanData(Dictionary<OrbitObject, ScanFlags> scanFlags)
        {
            var ids = new List<int>();
            var flags = new List<byte>();
            foreach (var entry in scanFlags)
            {
                if (entry.Key == null || entry.Key.photonView == null) continue;
                ids.Add(entry.Key.photonView.ViewID);
                flags.Add((byte)entry.Value);
            }
            return (ids, flags);
        }
    }
}
