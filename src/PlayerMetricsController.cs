using System.Collections.Generic;

/// <summary>
/// The metrics that the local player tracks: activated together when a game starts, deactivated
/// together when it ends, and dropped when the tracking system is unregistered.
/// </summary>
public class PlayerMetricsController
{
    public static PlayerMetricsController Local { get; } = new PlayerMetricsController();

    public readonly List<PlayerMetric> Metrics = new List<PlayerMetric>();

    public void Register(PlayerMetric metric)
    {
        if (!Metrics.Contains(metric))
        {
            Metrics.Add(metric);
        }
    }

    public void ActivateMetrics()
    {
        foreach (var metric in Metrics)
        {
            // A metric its achievement already loaded keeps counting as it is.
            if (!metric.IsActive)
                metric.Activate(metric.Progress);
        }
    }

    public void DeactivateMetrics(bool force)
    {
        foreach (var metric in Metrics)
        {
            metric.Deactivate(force);
        }
    }

    public void UnregisterSystem()
    {
        Metrics.Clear();
    }
}
