using System;
using SYSALIN.Profile;
using SYSALIN.Rewards;

/// <summary>
/// Gathers the rewards handed out on this machine during the session: each submitted reward is
/// added to the collection and announced to the listeners.
/// </summary>
public static class RewardTracker
{
    public static readonly PlayerRewardsCollection SubmittedRewards = new PlayerRewardsCollection();

    public static event Action<RewardModel> OnRewardSubmitted;

    public static void SubmitReward(RewardModel reward)
    {
        if (reward == null)
            return;

        SubmittedRewards.AddItem(reward);
        OnRewardSubmitted?.Invoke(reward);
    }
}
