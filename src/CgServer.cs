using Photon.Pun;
using SYSALIN.Network;

/// <summary>
/// The session server as the client sees it: the local user's id and the moment players go back
/// to character select.
/// </summary>
public static class CgServer
{
    /// <summary>
    /// Raised when the session returns to character select.
    /// </summary>
    public static readonly Channel InCharacterSelect = new Channel();

    /// <summary>
    /// The local user's id; null while not connected.
    /// </summary>
    public static string TryGetLocalUserId => PhotonNetwork.LocalPlayer?.UserId;
}
