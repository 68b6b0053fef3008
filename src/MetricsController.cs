using System.Collections.Generic;

/// <summary>
/// Keeps which metric categories were passed, for the metrics that count them at a game's end.
/// </summary>
public class MetricsController
{
    public static MetricsController Instance { get; } = new MetricsController();

    public readonly HashSet<PlayerMetricCategory> PassedCategories = new HashSet<PlayerMetricCategory>();

    public bool CategoryPassed(PlayerMetricCategory category)
    {
        return PassedCategories.Contains(category);
    }
}
