using System;
using System.Collections.Generic;
using ResourceAssets;
using SYSALIN.Rewards;
using UnityEngine;

/// <summary>
/// Rewards a carryable holds: its tags that sockets match against, the reward pool it pays from,
/// and whether it has been redeemed. Unlocking pays one reward of the pool once.
/// </summary>
public class RewardableCarryable : MonoBehaviour
{
    /// <summary>
    /// Whether the carryable's rewards were paid out.
    /// </summary>
    [Serializable]
    public class RewardableData
    {
        public bool Redeemed;

        public List<RewardModel> UnlockedRewards = new List<RewardModel>();
    }

    [CsTagRef]
    public List<ScriptableObjectRef> RewardableTags = new List<ScriptableObjectRef>();

    public ScriptableObjectRef PredefinedRewards;

    public RewardableData RewardsData = new RewardableData();

    public event Action<RewardableCarryable> OnRewardsUnlocked;

    /// <summary>
    /// Draws a reward from the predefined reward pool and submits it; later calls do nothing.
    /// </summary>
    public void UnlockRewards()
    {
        if (RewardsData.Redeemed)
            return;

        RewardsData.Redeemed = true;

        var pool = PredefinedRewards != null ? PredefinedRewards.Target() as RewardPool : null;
        var reward = pool != null ? pool.PullRawReward() : null;
        if (reward != null)
        {
            var model = new RewardModel(reward.GUID, 1);
            RewardsData.UnlockedRewards.Add(model);
            RewardTracker.SubmitReward(model);
        }

        OnRewardsUnlocked?.Invoke(this);
    }
}
