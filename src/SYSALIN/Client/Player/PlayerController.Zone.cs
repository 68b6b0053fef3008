using Photon.Pun;
using SYSALIN.Ship.Modules;

namespace SYSALIN.Client.Player
{
    public partial class PlayerController
    {
        /// <summary>
        /// The zone of the ship the player stands in; null outside one.
        /// </summary>
        public CellZone CellZone => GetComponentInParent<CellZone>();

        /// <summary>
        /// The network player this controller belongs to; null offline or without a view.
        /// </summary>
        public Photon.Realtime.Player Player
        {
            get
            {
                var view = GetComponentInParent<PhotonView>();
                return view != null ? view.Owner : null;
            }
        }
    }
}
