using Photon.Pun;

namespace SYSALIN.Space
{
    /// <summary>
    /// The networked simulation as a whole: the player whose client runs it as server, and how
    /// spawned objects are shared.
    /// </summary>
    public static partial class Simulation
    {
        /// <summary>
        /// Whether a spawned object is shared over the network or stays on this client.
        /// </summary>
        public enum PVSpawnContentMode
        {
            Networked,
            LocalNonNetworked
        }

        /// <summary>
        /// The player whose client is the server: the master client of the room.
        /// </summary>
        public static NetworkServerPlayer MNetworkServerPlayer => new NetworkServerPlayer(PhotonNetwork.MasterClient?.ActorNumber ?? -1);
    }
}
