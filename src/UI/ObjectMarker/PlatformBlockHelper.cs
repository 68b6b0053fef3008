using System.Collections.Generic;
using System.Threading.Tasks;
using SYSALIN.Utils;

/// <summary>
/// Who blocks whom, by PlayFab id: the players the local player blocks, as the block list
/// reports them, and the platform's answer for a pair of players.
/// </summary>
public static class PlatformBlockHelper
{
    private static readonly HashSet<string> Blocked = new HashSet<string>();
    private static bool _listening;

    /// <summary>
    /// Whether the local player blocks the player, as far as the block list has told.
    /// </summary>
    public static bool IsPlayerBlockedSync(string playFabID)
    {
        Listen();
        return !string.IsNullOrEmpty(playFabID) && Blocked.Contains(playFabID);
    }

    /// <summary>
    /// Whether the blocker blocks the blockee. The local player's own blocks are known here; a
    /// block between the local player and another player in the room is asked of the platform.
    /// False when the other player is not in the room.
    /// </summary>
    public static Task<bool> IsEntityBlocked(string blockerPlayFabID, string blockeePlayFabID)
    {
        string local = PlatformAuthenticator.LocalTitlePlayerID;
        if (blockerPlayFabID == local && IsPlayerBlockedSync(blockeePlayFabID))
        {
            return Task.FromResult(true);
        }

        string other = blockerPlayFabID == local ? blockeePlayFabID : blockerPlayFabID;
        var player = PhotonUtil.GetPhotonPlayerFromPlayFabID(other);
        return player != null ? PhotonUtil.IsPlayerBlocked(player) : Task.FromResult(false);
    }

    private static void Listen()
    {
        if (_listening)
        {
            return;
        }

        _listening = true;
        BlockList.Instance.OnPlayerBlocked += Set;
        BlockList.Instance.OnPlayerUnblocked += Set;
    }

    private static void Set(string playFabID, bool blocked)
    {
        if (string.IsNullOrEmpty(playFabID))
        {
            return;
        }

        if (blocked)
        {
            Blocked.Add(playFabID);
        }
        else
        {
            Blocked.Remove(playFabID);
        }
    }
}
