using Photon.Pun;

/// <summary>
/// The network questions that game code asks without going to Photon itself.
/// </summary>
public static class PhotonEngine
{
    public static bool IsMasterClient()
    {
        return PhotonNetwork.IsMasterClient;
    }
}
