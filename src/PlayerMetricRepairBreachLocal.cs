/*
 * Adds one progress per OnHullBreachRepairedLocal call while the metric is active.
 */
using Gameplay;
using Gameplay.Damage;
using Gameplay.Defects;

public class PlayerMetricRepairBreachLocal : PlayerMetric
{
    public override void OnLoad()
    {
    }

    public override void OnUnload()
    {
    }

    public void OnHullBreachRepairedLocal()
    {
        AddProgress(1);
    }
}
