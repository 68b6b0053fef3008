using System;
using System.Threading.Tasks;
using Photon.Pun;
using Photon.Realtime;
using SYSALIN.Utils;

/// <summary>
/// Which players block each other, as the platform reports it, by PlayFab id.
/// </summary>
public class BlockList
{
    private static BlockList s_Instance;

    public static BlockList Instance => s_Instance ??= new BlockList();

    /// <summary>
    /// Told the PlayFab id of a player the local player blocks, with true.
    /// </summary>
    public event Action<string, bool> OnPlayerBlocked;

    /// <summary>
    /// Told the PlayFab id of a player the local player no longer blocks, with false.
    /// </summary>
    public event Action<string, bool> OnPlayerUnblocked;

    /// <summary>
    /// Whether the player of the actor number and the local player block each other; false when
    /// no such player is in the room.
    /// </summary>
    public static Task<bool> HasBlockedYou(int actorNumber)
    {
        var room = PhotonNetwork.CurrentRoom;
        Player player = room != null ? room.GetPlayer(actorNumber) : null;
        return player != null ? PhotonUtil.IsPlayerBlocked(player) : Task.FromResult(false);
    }

    public static bool FindPlayer(string playFabID, out Player player)
    {
        player = PhotonUtil.GetPhotonPlayerFromPlayFabID(playFabID);
        return player != null;
    }

    /// <summary>
    /// The PlayFab id the player carries in the room; null when it has none.
    /// </summary>
    public static string GetPlayerPlayFabID(Player player)
    {
        if (player?.CustomProperties == null) return null;
        return player.CustomProperties.TryGetValue(ClientNetwork.PlayFabProperty, out object id) ? id as string : null;
    }
}
