using System;
using SYSALIN.Profile;

/// <summary>
/// PlayerMetric as achievements and metaquests drive it: loaded and unloaded with them, their
/// progress handler added and taken off, and its progress read.
/// </summary>
public abstract partial class PlayerMetric
{
    /// <summary>
    /// Starts counting from the progress it holds, as one of the local player's tracked metrics.
    /// </summary>
    public void Load()
    {
        PlayerMetricsController.Local.Register(this);
        Activate(progress);
    }

    public void Unload()
    {
        Deactivate();
    }

    /// <summary>
    /// Adds the handler, or takes it off when register is false.
    /// </summary>
    public void RegisterOnProgressUpdate(Action<PlayerMetric, int> onProgressChange, bool register = true)
    {
        if (register)
        {
            SubscribeOnProgressChangeEvent(onProgressChange);
        }
        else
        {
            UnsubscribeOnProgressChangeEvent(onProgressChange);
        }
    }

    public int GetProgress()
    {
        return progress;
    }

    /// <summary>
    /// The progress as the given profile sees it: the metric counts on this machine, so it is the
    /// same for every profile.
    /// </summary>
    public int GetProgress(IPlayerProfile profile)
    {
        return progress;
    }
}
