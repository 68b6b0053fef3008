using System.Collections.Generic;
using Newtonsoft.Json;

namespace SYSALIN.Profile
{
    public partial class PlayerBlockListData
    {
        /// <summary>
        /// The block list read back from its stored entries, keyed by PlayFab id; empty when
        /// nothing was stored.
        /// </summary>
        public static PlayerBlockListData FromJson(string json)
        {
            var data = new PlayerBlockListData();
            if (string.IsNullOrEmpty(json))
            {
                return data;
            }

            var entries = JsonConvert.DeserializeObject<List<BlockedPlayerEntry>>(json);
            if (entries != null)
            {
                foreach (var entry in entries)
                {
                    if (entry.PlayFabID != null)
                    {
                        data._blockedPlayers[entry.PlayFabID] = entry;
                    }
                }
            }
            return data;
        }
    }
}
