using Photon.Pun;

/// <summary>
/// Counts of the network players while a game loads: how many are in the room and how many have
/// spawned so far.
/// </summary>
public static class CustomExtensions
{
    public static int NetworkPlayerSpawned { get; private set; }

    public static int NetworkPlayerCount => PhotonNetwork.CurrentRoom != null ? PhotonNetwork.CurrentRoom.PlayerCount : 0;

    public static void OnNetworkPlayerSpawned()
    {
        NetworkPlayerSpawned++;
    }

    public static void ResetSpawned()
    {
        NetworkPlayerSpawned = 0;
    }
}
