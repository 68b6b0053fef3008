using System.Collections.Generic;
using Newtonsoft.Json;

namespace SYSALIN.Profile
{
    /// <summary>
    /// The player's progress on each tracked metric, by the metric's id; saved with the local
    /// profile and as JSON in the cloud.
    /// </summary>
    public class PlayerTrackedMetrics_v2 : IPlayerTrackedMetrics
    {
        public Dictionary<GUIDUnion, int> trackedMetricProgress = new Dictionary<GUIDUnion, int>();

        public Dictionary<GUIDUnion, int> TrackedMetricProgress => trackedMetricProgress;

        public void SubmitProgress(GUIDUnion id, int progress)
        {
            trackedMetricProgress[id] = progress;
        }

        public int GetProgress(GUIDUnion id)
        {
            return trackedMetricProgress.TryGetValue(id, out int progress) ? progress : 0;
        }

        public void Save()
        {
            PlayerProfileLocalSave.SavePlayerMetrics(this);
        }

        public void Reset()
        {
            trackedMetricProgress.Clear();
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(trackedMetricProgress);
        }

        /// <summary>
        /// Empty metrics when nothing was stored.
        /// </summary>
        public static PlayerTrackedMetrics_v2 FromJson(string json)
        {
            var metrics = new PlayerTrackedMetrics_v2();
            if (!string.IsNullOrEmpty(json))
                metrics.trackedMetricProgress = JsonConvert.DeserializeObject<Dictionary<GUIDUnion, int>>(json) ?? metrics.trackedMetricProgress;
            return metrics;
        }
    }
}
