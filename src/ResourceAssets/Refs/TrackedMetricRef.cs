using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to TrackedMetric asset by its id.
    /// </summary>
    [Serializable]
    public class TrackedMetricRef : TypedAssetRef<TrackedMetric>
    {
    }
}
