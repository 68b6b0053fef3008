using Photon.Pun;
using SYSALIN.Ship.Scanning;

namespace SYSALIN.Ship
{
    /// <summary>
    /// The crew ship's state in the session: its scanner and its network view.
    /// </summary>
    public class ShipSessionState
    {
        public EnemyScanComponent scan;
        public PhotonView shipObjectView;
    }
}
