using Photon.Pun;
using SYSALIN.Objects;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// The socket's carryable and network id as the urgency guide reads them.
    /// </summary>
    public partial class CarryablesSocket
    {
        /// <summary>
        /// The carryable snapped into the socket; null while empty.
        /// </summary>
        public CarryableObject SnappedObject => Payload;

        /// <summary>
        /// The socket's network id: its photon view's, 0 without one.
        /// </summary>
        public int SocketId
        {
            get
            {
                var view = GetComponent<PhotonView>();
                return view != null ? view.ViewID : 0;
            }
        }
    }
}
