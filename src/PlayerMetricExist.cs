/*
 * Re-runs CheckProgress on load, whenever quests finish refreshing, and every 60 seconds through
 * the repeat scheduler; unload removes both triggers.
 */
using ResourceAssets;
using UnityEngine;

public class PlayerMetricExist : PlayerMetric
{
    public RepeatEventScheduler.RepeatEventHandle handle;

    public override void OnLoad()
    {
        // Removing the handler before adding it keeps a repeated OnLoad from subscribing Tick
        // twice.
        CronixDataManager.Local.Quests.OnRefreshQuestsCompleted -= Tick;
        CronixDataManager.Local.Quests.OnRefreshQuestsCompleted += Tick;

        CheckProgress();

        // A schedule left from an earlier load is removed first, so only one 60-second tick runs.
        if (handle != null)
            RepeatEventScheduler.Instance.RemoveFromSchedule(handle);

        handle = RepeatEventScheduler.Instance.AddRepeatEvent(Tick, 60f);
    }

    public override void OnUnload()
    {
        CronixDataManager.Local.Quests.OnRefreshQuestsCompleted -= Tick;

        if (handle != null)
            RepeatEventScheduler.Instance.RemoveFromSchedule(handle);
    }

    public void Tick()
    {
        CheckProgress();
    }
}
