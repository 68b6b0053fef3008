using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to TrackedMetric asset by its id.
    /// </summary>
    [Serializable]
    public class TrackedMetricRef : TypedAssetRef<TrackedMetric>
    {
        /// <summary>Starts tracking the referred metric from the progress it holds.</summary>
        public void Load()
        {
            TrackedMetric tracked = Asset;
            if (tracked != null)
            {
                tracked.Activate(tracked.Metric != null ? tracked.Metric.Progress : 0);
            }
        }

        public void Unload()
        {
            Asset?.Deactivate();
        }

        /// <summary>The metric the referred asset tracks; false while there is none.</summary>
        public bool TryGetMetric(out PlayerMetric metric)
        {
            metric = Asset?.Metric;
            return metric != null;
        }
    }
}
