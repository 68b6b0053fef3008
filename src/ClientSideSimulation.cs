using Photon.Pun;
using Photon.Realtime;

/// <summary>
/// What each client simulates on its own, and who hosts the session that decides.
/// </summary>
public static class ClientSideSimulation
{
    /// <summary>
    /// The host of the session.
    /// </summary>
    public static readonly SessionHostInfo SessionHost = new SessionHostInfo();

    /// <summary>
    /// The session host as the room knows it.
    /// </summary>
    public class SessionHostInfo
    {
        /// <summary>
        /// The host's player in the room: the master client.
        /// </summary>
        public Player LocalPlayer => PhotonNetwork.MasterClient;
    }
}
