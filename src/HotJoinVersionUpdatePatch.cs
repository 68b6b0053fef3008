using Photon.Pun;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// Keeps the room's matchmaking version, the one players joining a running session are matched
/// on, in the room's properties.
/// </summary>
public static class HotJoinVersionUpdatePatch
{
    public const string MATCHMAKING_VERSION_KEY = "MatchmakingVersion";

    /// <summary>
    /// Does nothing outside a room.
    /// </summary>
    public static void RefreshMatchmakingVersion(int version)
    {
        var room = PhotonNetwork.CurrentRoom;
        if (room == null)
            return;

        room.SetCustomProperties(new Hashtable { { MATCHMAKING_VERSION_KEY, version } });
    }
}
