using System;

public abstract partial class PlayerMetric
{
    public void SubscribeOnProgressChangeEvent(Action<PlayerMetric, int> onProgressChange) => OnProgressChange += onProgressChange;

    public void UnsubscribeOnProgressChangeEvent(Action<PlayerMetric, int> onProgressChange) => OnProgressChange -= onProgressChange;
}
