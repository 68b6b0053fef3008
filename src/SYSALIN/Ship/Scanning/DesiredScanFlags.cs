using System;

namespace SYSALIN.Ship.Scanning
{
    /// <summary>
    /// Scan flags that may or may not be asked for; tells its listeners when they change.
    /// </summary>
    public class DesiredScanFlags
    {
        private ScanFlags? _value;

        public event Action<ScanFlags> OnChanged;

        public bool HasValue => _value.HasValue;

        /// <summary>
        /// The flags asked for; setting them tells the listeners.
        /// </summary>
        public ScanFlags Value
        {
            get => _value ?? ScanFlags.None;
            set
            {
                _value = value;
                OnChanged?.Invoke(value);
            }
        }
    }
}
