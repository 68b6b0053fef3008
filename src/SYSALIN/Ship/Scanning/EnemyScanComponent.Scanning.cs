namespace SYSALIN.Ship.Scanning
{
    public partial class EnemyScanComponent
    {
        /// <summary>
        /// Whether this scanner has the player in its scan; its controller clears it when the
        /// player leaves the scan range.
        /// </summary>
        public bool isScanned;

        /// <summary>
        /// Takes the player into the scan; the scans-updated listeners hear of it once, when the
        /// player was not scanned yet.
        /// </summary>
        public void ScanForPlayer()
        {
            if (isScanned)
            {
                return;
            }

            isScanned = true;
            _onScansUpdated?.Invoke();
        }
    }
}
