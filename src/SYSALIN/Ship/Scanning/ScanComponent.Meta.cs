using System;
using System.Collections.Generic;

namespace SYSALIN.Ship.Scanning
{
    /// <summary>
    /// What a scan has learned beyond the flags: values such as the target's level, the flags a
    /// module wants to see, the open scan window, and a cover name while the object is unscanned.
    /// </summary>
    public partial class ScanComponent
    {
        private readonly Dictionary<ScanFlags, int> _meta = new Dictionary<ScanFlags, int>();
        private readonly Dictionary<ScanFlags, int> _playerMeta = new Dictionary<ScanFlags, int>();

        /// <summary>
        /// The flags a scanning module asks for, while one does.
        /// </summary>
        public readonly DesiredScanFlags ModuleDesiredFlags = new DesiredScanFlags();

        /// <summary>
        /// The scan window open on this object, or null while none is.
        /// </summary>
        public readonly EventVariable<ScanWindow?> ScanWindow = new EventVariable<ScanWindow?>();

        /// <summary>
        /// The name shown for the object until it is scanned; null or empty shows its real name.
        /// </summary>
        public string unscannedName;

        /// <summary>
        /// Records a value the scan learned; <paramref name="byPlayer"/> marks it as learned by
        /// the local player's own scan.
        /// </summary>
        public void SetMeta(ScanFlags flag, int value, bool byPlayer)
        {
            _meta[flag] = value;
            if (byPlayer)
            {
                _playerMeta[flag] = value;
            }
        }

        public bool HasMeta(ScanFlags flag, out int value)
        {
            return _meta.TryGetValue(flag, out value);
        }

        public bool PlayerHasMeta(ScanFlags flag, out int value)
        {
            return _playerMeta.TryGetValue(flag, out value);
        }

        /// <summary>
        /// The value learned for <paramref name="flag"/>, or null while none is.
        /// </summary>
        public int? GetMetaValue(ScanFlags flag)
        {
            return _meta.TryGetValue(flag, out var value) ? value : (int?)null;
        }

        public bool TryGetUnscannedName(out string name)
        {
            name = unscannedName;
            return string.IsNullOrEmpty(unscannedName) == false;
        }
    }
}
