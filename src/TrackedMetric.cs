/*
 * Asset that wraps one PlayerMetric, serialized by reference so subclasses keep their data,
 * together with a GUID and a stat ID. Activate starts the metric at a given progress. It then
 * subscribes OnMetricProgressChange to the metric and, for a MultiProgressMetric, to each child.
 * Deactivate undoes those subscriptions and returns the metric's final progress, so the two calls
 * go in pairs.
 */
using UnityEngine;
using ResourceAssets;
using PlayFab.ClientModels;
using PlayFab;
using System;
using UnityEngine.Serialization;


[CreateAssetMenu(fileName = "TrackedMetric", menuName = "SYSALIN/Metrics/TrackedMetric")]
public class TrackedMetric : ScriptableObject, ISelfReferencingResourceAsset
{
    [SerializeField]
    public GUIDUnion assetGuid;
    /// <summary>
    /// FormerlySerializedAs keeps values that were saved under the old SteamID field name.
    /// </summary>
    [FormerlySerializedAs("SteamID")]
    public string StatID;
    [SerializeReference]
    public PlayerMetric Metric;

    #region Owner
   
    public GUIDUnion ContainerGuid { get; set; }

    public void Activate(int progress)
    {
        Metric.Activate(progress);
        Metric.SubscribeOnProgressChangeEvent(OnMetricProgressChange);
        if (Metric is MultiProgressMetric)
        {
            MultiProgressMetric substance = Metric as MultiProgressMetric;
            for (int i = 0; i < substance.Metrics.Count; i++)
            {
                PlayerMetric metric = substance.Metrics[i];
                metric.SubscribeOnProgressChangeEvent(OnMetricProgressChange);
            }
        }
    }

    /// <summary>
    /// Unsubscribes in the same places Activate subscribed, then reads Progress after the handlers
    /// are removed.
    /// </summary>
    public int Deactivate()
    {
        Metric.UnsubscribeOnProgressChangeEvent(OnMetricProgressChange);
        if (Metric is MultiProgressMetric)
        {
            MultiProgressMetric substance = Metric as MultiProgressMetric;
            for (int i = 0; i < substance.Metrics.Count; i++)
            {
                PlayerMetric metric = substance.Metrics[i];
                metric.UnsubscribeOnProgressChangeEvent(OnMetricProgressChange);
            }
        }

        int output = 0;
        output = Metric.Progress;

        return output;
    }


    #endregion

    #region Internal Methods

    public void OnMetricProgressChange(PlayerMetric metric, int progress)
    {
    }

    public void Clean()
    {
    }

    #endregion

}
