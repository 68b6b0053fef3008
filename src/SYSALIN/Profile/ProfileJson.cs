using System.Collections.Generic;
using Newtonsoft.Json;
using ResourceAssets;

namespace SYSALIN.Profile
{
    /// <summary>
    /// The JSON each profile part is stored as in the cloud: a part that writes its own JSON
    /// writes it; any other is written from what its interface shows.
    /// </summary>
    public static class ProfileJson
    {
        public static string ToJson(this IPlayerProfileData profile)
        {
            return profile is PlayerProfileData data ? data.ToJson() : JsonConvert.SerializeObject(profile);
        }

        /// <summary>
        /// The ids of the loadout's cosmetic slots, in the order PlayerLoadoutData.Get gives them
        /// and its text constructor reads them back.
        /// </summary>
        public static string ToJson(this IPlayerLoadoutData loadout)
        {
            var data = loadout?.LoadoutData;
            return JsonConvert.SerializeObject(data != null ? data.Get() : new List<GUIDUnion>());
        }

        /// <summary>
        /// The items kept for good (session items are left out).
        /// </summary>
        public static string ToJson(this ICategorisedCollection collection)
        {
            return JsonConvert.SerializeObject(collection != null ? collection.GetItems(true) : new List<GUIDUnion>());
        }

        /// <summary>
        /// The completed achievements.
        /// </summary>
        public static string ToJson(this IPlayerAchievements achievements)
        {
            return JsonConvert.SerializeObject(achievements?.CompletedAchievements ?? new List<GUIDUnion>());
        }

        public static string ToJson(this IPlayerTrackedMetrics metrics)
        {
            return metrics is PlayerTrackedMetrics_v2 data ? data.ToJson() : JsonConvert.SerializeObject(metrics);
        }

        /// <summary>
        /// The last completion time of each quest.
        /// </summary>
        public static string ToJson(this IPlayerMetaquestData metaquests)
        {
            return JsonConvert.SerializeObject(metaquests != null ? metaquests.LastQuestCompletionTime : new Dictionary<GUIDUnion, long>());
        }
    }
}
