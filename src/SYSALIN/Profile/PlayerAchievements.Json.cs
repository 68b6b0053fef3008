using System.Collections.Generic;
using Newtonsoft.Json;
using ResourceAssets;

namespace SYSALIN.Profile
{
    public partial class PlayerAchievements
    {
        public PlayerAchievements()
        {
            completedAchievements = new List<GUIDUnion>();
            claimedAchievements = new List<GUIDUnion>();
        }

        /// <summary>
        /// Achievements with the given ones completed and none claimed.
        /// </summary>
        public PlayerAchievements(List<GUIDUnion> tags)
        {
            completedAchievements = tags ?? new List<GUIDUnion>();
            claimedAchievements = new List<GUIDUnion>();
        }

        /// <summary>
        /// The achievement ids stored in the text; none when it is empty.
        /// </summary>
        public static List<GUIDUnion> FromJson(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return new List<GUIDUnion>();
            }
            return JsonConvert.DeserializeObject<List<GUIDUnion>>(json) ?? new List<GUIDUnion>();
        }
    }
}
