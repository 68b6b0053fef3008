using Photon.Pun;

namespace SYSALIN.Network
{
    public partial class CloneStarObjectPrimer
    {
        /// <summary>
        /// Whether this client owns the object: true when its PhotonView is ours, or when it has none.
        /// </summary>
        public bool IsMine
        {
            get
            {
                var view = GetComponent<PhotonView>();
                return view == null || view.IsMine;
            }
        }
    }
}
