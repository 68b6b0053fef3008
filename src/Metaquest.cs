/*
 * Quest asset whose completion metric is loaded and subscribed on Activate and released on
 * Deactivate. IsActive records which of the two states it is in, and a second Deactivate returns
 * false. ShouldBeAvailable uses the interval to decide whether the quest can be taken again.
 */
using ResourceAssets;
using UnityEngine;
using UnityEngine.Events;

[CreateAssetMenu(fileName = "Metaquest", menuName = "SYSALIN/Metrics/Metaquest")]
public partial class Metaquest : SelfReferencingScriptableObject
{
    [SerializeReference] 
    public PlayerMetric CompletionMetric;
    public int CompletionRequirement;
    public MetaquestCompletionInterval Interval;

    public RewardPoolRef Reward;

    public bool IsActive { get; private set; }

    public void Activate()
    {
        CompletionMetric.Load();

        CompletionMetric.RegisterOnProgressUpdate(OnMetricProgress);

        IsActive = true;
    }

    public void OnMetricProgress(PlayerMetric metric, int progress)
    {
    }

    public bool Deactivate()
    {
        if (IsActive == false)
            return false;
        CompletionMetric.RegisterOnProgressUpdate(OnMetricProgress, false);
        CompletionMetric.Unload();
        IsActive = false;
        return true;
    }

    public void Clean()
    {
    }


    /// <summary>
    /// Only Daily is handled. With a last completion at tick T, the quest is available once
    /// DateTime.Now.Ticks reaches T plus one day of ticks; other intervals return false.
    /// </summary>
    public bool ShouldBeAvailable(long lastCompletionTime)
    {
        switch (Interval)
        {
            case MetaquestCompletionInterval.Daily:
                var nextClaimableTime = lastCompletionTime + System.TimeSpan.TicksPerDay;
                return System.DateTime.Now.Ticks >= nextClaimableTime;
        }
        return false;
    }
}
