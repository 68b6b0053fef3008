using Photon.Pun;

namespace SYSALIN.Client
{
    /// <summary>
    /// Which side of the session this game runs: the server (the room's master client) or an
    /// individual client that follows it.
    /// </summary>
    public static class CG_Client
    {
        public static bool IsServer => PhotonNetwork.IsMasterClient;

        public static bool IsIndividualClient => !IsServer;
    }
}
