/*
 * Re-checks progress whenever a metric's progress-change event names one of the metrics in its
 * Metrics list.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using UnityEngine;

public class PlayerMetricOtherMetrics : PlayerMetric
{
    [SerializeReference]
    public List<PlayerMetric> Metrics;

    public override void OnLoad()
    {
        PlayerEvents.OnMetricProgressChange -= CheckTrackedMetrics;
        PlayerEvents.OnMetricProgressChange += CheckTrackedMetrics;
    }

    public override void OnUnload()
    {
        PlayerEvents.OnMetricProgressChange -= CheckTrackedMetrics;
    }

    public void CheckTrackedMetrics(PlayerMetric playerMetric, int metricValue)
    {
        // Progress changes of metrics outside the list are ignored.
        if (Metrics.Contains(playerMetric))
            CheckProgress();
    }
}
