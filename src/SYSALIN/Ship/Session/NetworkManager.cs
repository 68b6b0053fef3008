using System;
using Photon.Pun;

/// <summary>
/// The network side of the game session as ship and NPC code sees it: the scenes registered on
/// this client, whether this client runs the session, and the shared clock.
/// </summary>
public static class NetworkManager
{
    /// <summary>
    /// The scenes loaded on this client, by type.
    /// </summary>
    public static SceneRegistry LocalSceneRegistry { get; } = new SceneRegistry();

    /// <summary>
    /// True on the client that runs the session: the room's master client.
    /// </summary>
    public static bool IsServer => PhotonNetwork.IsMasterClient;

    public static bool IsMasterClient => PhotonNetwork.IsMasterClient;

    /// <summary>
    /// The session's shared clock in milliseconds.
    /// </summary>
    public static int Time => PhotonNetwork.ServerTimestamp;

    /// <summary>
    /// Hands <paramref name="onFound"/> the player object of the message's sender, if it is in
    /// the scene.
    /// </summary>
    public static void FetchPlayerFromInfo(PhotonMessageInfo info, Action<SYSALIN.Game.Player.Player> onFound)
    {
        if (onFound == null || info.Sender == null) return;
        foreach (var player in UnityEngine.Object.FindObjectsOfType<SYSALIN.Game.Player.Player>())
        {
            if (player.photonView != null && Equals(player.photonView.Owner, info.Sender))
            {
                onFound(player);
                return;
            }
        }
    }
}
