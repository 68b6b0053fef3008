/*
 * Adds one progress per codex entry unlock event, whatever the entry or quantity, between load and
 * unload.
 */
using UnityEngine;

public class PlayerMetricUnlockCodex : PlayerMetric
{
    public override void OnLoad()
    {
        CronixDataManager.Local.Codex.OnEntryUnlocked -= OnEntryUnlocked;
        CronixDataManager.Local.Codex.OnEntryUnlocked += OnEntryUnlocked;
    }

    public override void OnUnload()
    {
        CronixDataManager.Local.Codex.OnEntryUnlocked -= OnEntryUnlocked;
    }

    public void OnEntryUnlocked(bool instant, GUIDUnion entry, int quantity)
    {
        AddProgress(1);
    }
}
