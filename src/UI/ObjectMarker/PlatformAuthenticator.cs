using Photon.Pun;

/// <summary>
/// Who the local player is signed in as on the title's backend.
/// </summary>
public static class PlatformAuthenticator
{
    /// <summary>
    /// The local player's PlayFab id, as the room carries it; empty when it has none.
    /// </summary>
    public static string LocalTitlePlayerID => BlockList.GetPlayerPlayFabID(PhotonNetwork.LocalPlayer) ?? string.Empty;
}
