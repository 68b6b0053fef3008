using Photon.Pun;
using Photon.Realtime;

namespace SYSALIN.Space
{
    /// <summary>
    /// An object's network side, read through its PhotonView: who controls it, its id, its owner,
    /// and its RPCs.
    /// </summary>
    public class NetworkObject
    {
        public readonly PhotonView View;

        public NetworkObject(PhotonView view)
        {
            View = view;
        }

        /// <summary>
        /// This client controls the object.
        /// </summary>
        public bool HasControl => View.IsMine;

        /// <summary>
        /// A copy of an object that another client controls.
        /// </summary>
        public bool IsRemoteInstance => !View.IsMine;

        /// <summary>
        /// The player who owns the object; a room object, which no player owns, is the master
        /// client's.
        /// </summary>
        public Player Owner => View.Owner ?? View.Controller;

        public int GetId()
        {
            return View.ViewID;
        }

        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            View.RPC(methodName, target, parameters);
        }
    }
}
