using Photon.Pun;

/// <summary>
/// This client's role in the networked game.
/// </summary>
public static class NetworkHandler
{
    /// <summary>
    /// True when this client hosts the room (its master client), as it does offline.
    /// </summary>
    public static bool IsHost() => PhotonNetwork.IsMasterClient;
}
