/*
 * Counts local item inscriptions: each OnInscribingItemLocal call adds one while the metric is
 * active.
 */
using SYSALIN.Space;

public class PlayerMetricInscribeItemLocal : PlayerMetric
{
    public override void OnLoad()
    {
    }

    public override void OnUnload()
    {
    }

    public void OnInscribingItemLocal()
    {
        AddProgress(1);
    }
}
