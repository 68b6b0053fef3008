using Photon.Pun;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// The controllers' view of the network: whether this client is the master and the server
    /// time stamp of now.
    /// </summary>
    public class NetHook
    {
        public static NetHook _instance;

        public static NetHook Instance => _instance ??= new NetHook();

        public bool IsMasterClient => PhotonNetwork.IsMasterClient;

        /// <summary>
        /// The server time in milliseconds, as Photon counts it.
        /// </summary>
        public int NetGetCurTimestamp()
        {
            return PhotonNetwork.ServerTimestamp;
        }
    }
}
