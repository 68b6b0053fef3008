/*
 * Base for progress counters that run between Activate and Deactivate. Activate sets the starting
 * count and hooks the subclass's OnLoad to local-player readiness. Deactivate calls OnUnload,
 * unhooks OnLoad and returns the final count.
 */
using System;
using SYSALIN.Game;

[Serializable]
public abstract partial class PlayerMetric
{
    public int progress;
    public Action<PlayerMetric, int> OnProgressChange;
    public bool isActive;

    public int Progress
    {
        get => progress;
        set => progress = value;
    }

    public bool IsActive
    {
        get => isActive;
    }

    public abstract void OnLoad();

    public void Activate(int progress)
    {
        this.progress = progress;
        isActive = true;

        PlayerEvents.OnLocalPlayerReady += OnLoad;
    }

    public int Deactivate(bool force = false)
    {
        // force runs the teardown on an inactive metric too; without it, an inactive metric
        // returns -1, for example on a second Deactivate call.
        if (isActive || force)
        {
            isActive = false;
            OnUnload();

            PlayerEvents.OnLocalPlayerReady -= OnLoad;
            return progress;
        }

        return -1;
    }

    public abstract void OnUnload();

    public void AddProgress(int amount)
    {
        // Progress added while the metric is inactive is dropped.
        if (!isActive)
            return;

        Progress += amount;
    }
}
