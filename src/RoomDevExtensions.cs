using Photon.Realtime;
using SYSALIN.Game.Player;

/// <summary>
/// Reads the room properties that say how a session was set up.
/// </summary>
public static class RoomDevExtensions
{
    /// <summary>
    /// Whether the host marked the room as a developer-mode session.
    /// </summary>
    public static bool IsMultiplayerDev(this Room room)
    {
        return room != null
            && room.CustomProperties != null
            && room.CustomProperties.TryGetValue(NetworkedPlayer.RoomPropertyDevSetup, out object value)
            && value is bool dev && dev;
    }
}
