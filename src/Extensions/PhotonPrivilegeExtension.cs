namespace Extensions
{
    using System;
    using System.Threading.Tasks;
    using Photon.Realtime;
    using SYSALIN.Ship;

    /// <summary>
    /// The platform lookups on Photon players and rooms: a player's UGC privilege through the
    /// matchmaking context, and a room host's nickname from the room's properties.
    /// </summary>
    public static class PhotonPrivilegeExtension
    {
        public static void GetUgcPrivilege(this Player player, Action<Task<bool>> callback)
        {
            StateMachine.singleton.MatchmakingContext.GetUgcPrivilege(player.UserId, callback);
        }

        /// <summary>
        /// The host's nickname as the room lists it, or an empty string when it lists none.
        /// </summary>
        public static string GetSafeHostNickname(this RoomInfo roomInfo)
        {
            return roomInfo?.CustomProperties?[GameConstants.CustomRoomPropertyKeys.HostNickname] as string ?? string.Empty;
        }

        /// <summary>
        /// The host's nickname as the room entry holds it, or an empty string when it holds none.
        /// </summary>
        public static string GetSafeHostNickname(this MatchmakingRoom room)
        {
            return room?.HostName ?? string.Empty;
        }
    }
}
