using System;

public abstract partial class PlayerMetric
{
    public void SubscribeOnProgressChangeEvent(Action<PlayerMetric, int> onProgressChange) => OnProgressChange += onProgressChange;

    public void UnsubscribeOnProgressChangeEvent(Action<PlayerMetric, int> onProgressChange) => OnProgressChange -= onProgressChange;

    /// <summary>
    /// Reports the current progress to this metric's listeners and to every metric watcher.
    /// </summary>
    public void CheckProgress()
    {
        OnProgressChange?.Invoke(this, progress);
        PlayerEvents.OnMetricProgressChange?.Invoke(this, progress);
    }
}
