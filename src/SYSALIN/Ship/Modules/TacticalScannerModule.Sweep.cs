using Photon.Pun;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The scanner's sweep, run on every client.
    /// </summary>
    public partial class TacticalScannerModule
    {
        /// <summary>
        /// Starts a sweep on every client.
        /// </summary>
        public void ScanSweepOnNetwork()
        {
            photonView.RPC(nameof(ScanSweep), RpcTarget.All);
        }

        /// <summary>
        /// The dishes sweep and the launch is announced; the sweep ends when the cooldown does.
        /// </summary>
        [PunRPC]
        public void ScanSweep()
        {
            SetScanState(true);
            OnLaunched?.Invoke();
            CancelInvoke(nameof(EndScanSweep));
            Invoke(nameof(EndScanSweep), ScanSweepCooldownDuration);
        }

        public void EndScanSweep()
        {
            SetScanState(false);
        }
    }
}
