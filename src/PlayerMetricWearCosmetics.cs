/*
 * Adds one progress each time the local player's customization is applied while the metric is
 * active.
 */
using SYSALIN.Game;

public class PlayerMetricWearCosmetics : PlayerMetric
{
    public override void OnLoad()
    {
    }

    public override void OnUnload()
    {
    }

    public void OnLocalPlayerCustomizationApplied()
    {
        AddProgress(1);
    }
}
