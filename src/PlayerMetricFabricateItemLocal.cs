/*
 * Counts local item fabrications: each OnFabricatingItemLocal call adds one while the metric is
 * active.
 */
using SYSALIN.Space;

public class PlayerMetricFabricateItemLocal : PlayerMetric
{
    public override void OnLoad()
    {
    }

    public override void OnUnload()
    {
    }

    public void OnFabricatingItemLocal()
    {
        AddProgress(1);
    }
}
