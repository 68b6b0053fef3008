using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A metric made of several child metrics that are tracked together: loading it loads every
/// child, and unloading it stops them.
/// </summary>
[Serializable]
public class MultiProgressMetric : PlayerMetric
{
    [SerializeReference]
    public List<PlayerMetric> Metrics = new List<PlayerMetric>();

    public override void OnLoad()
    {
        foreach (var metric in Metrics)
        {
            if (metric != null && !metric.IsActive)
            {
                metric.Activate(metric.Progress);
                metric.OnLoad();
            }
        }
    }

    public override void OnUnload()
    {
        foreach (var metric in Metrics)
        {
            metric?.Deactivate();
        }
    }
}
