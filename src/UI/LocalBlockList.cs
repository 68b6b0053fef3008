using System;
using System.Collections.Generic;
using System.Globalization;
using SYSALIN.Profile;

namespace UI
{
    /// <summary>
    /// The local profile's block list, read as tables keyed by PlayFab ID; each read reflects the
    /// list as it is now.
    /// </summary>
    public class LocalBlockList
    {
        /// <summary>
        /// Display name of each blocked player.
        /// </summary>
        public Dictionary<string, string> GetStoredBlockedDisplayNames => ByPlayFabID(e => e.DisplayName);

        /// <summary>
        /// Platform of each blocked player.
        /// </summary>
        public Dictionary<string, PlatformAbstractionLayer.Platform> GetStoredBlockedPlatforms => ByPlayFabID(e => e.Platform);

        /// <summary>
        /// Platform user ID of each blocked player.
        /// </summary>
        public Dictionary<string, PlatformAbstractionLayer.UserID> GetStoredBlockedPlatformIds => ByPlayFabID(e => e.PlatformID);

        /// <summary>
        /// When each player was blocked, as "yyyy-MM-dd HH:mm".
        /// </summary>
        public Dictionary<string, string> GetStoredBlockedTimestamps => ByPlayFabID(e => e.BlockTime.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture));

        private static Dictionary<string, T> ByPlayFabID<T>(Func<BlockedPlayerEntry, T> value)
        {
            var table = new Dictionary<string, T>();
            var blockList = PlayerProfile.Instance?.PlayerBlockList;
            if (blockList == null)
                return table;

            foreach (var entry in blockList.GetAllBlockedPlayers())
            {
                if (entry.PlayFabID != null)
                    table[entry.PlayFabID] = value(entry);
            }
            return table;
        }
    }
}
