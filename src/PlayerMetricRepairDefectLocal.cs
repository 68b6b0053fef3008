/*
 * Adds one progress per repaired defect while the metric is active; the defect itself is not
 * inspected.
 */
using Gameplay;
using Gameplay.Defects;
using UnityEngine;

public class PlayerMetricRepairDefectLocal : PlayerMetric
{
    public override void OnLoad()
    {
    }

    public void DefectRepaired(Defect defect)
    {
        AddProgress(1);
    }

    public override void OnUnload()
    {
    }
}
