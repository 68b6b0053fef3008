using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to Metric asset by its id.
    /// </summary>
    [Serializable]
    public class MetricRef : TypedAssetRef<TrackedMetric>
    {
    }
}
