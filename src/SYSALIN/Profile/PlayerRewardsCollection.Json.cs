using System.Collections.Generic;
using Newtonsoft.Json;
using ResourceAssets;

namespace SYSALIN.Profile
{
    public partial class PlayerRewardsCollection
    {
        /// <summary>
        /// The rewards read back from the amount stored for each reward; none when nothing was
        /// stored.
        /// </summary>
        public static PlayerRewardsCollection FromJson(string json)
        {
            var collection = new PlayerRewardsCollection();
            if (!string.IsNullOrEmpty(json))
            {
                collection.rewards = JsonConvert.DeserializeObject<Dictionary<GUIDUnion, int>>(json) ?? collection.rewards;
            }
            return collection;
        }
    }
}
