using System.Collections.Generic;
using System.Linq;
using SYSALIN.Rewards;
using UnityEngine;

/// <summary>
/// Orders the rewards a reward screen shows, and keeps the rewards given again.
/// </summary>
public class RewardController : MonoBehaviour
{
    /// <summary>
    /// Rewards given that the player already had.
    /// </summary>
    public readonly List<RewardModel> DuplicateRewards = new List<RewardModel>();

    /// <summary>
    /// By unlock rank, lowest first, then by kind.
    /// </summary>
    public List<RewardModel> SortRewards(List<RewardModel> rewards)
    {
        return rewards
            .OrderBy(reward => reward.Costs.UnlockCost.Property)
            .ThenBy(reward => reward.Type)
            .ToList();
    }

    public void AddDuplicateRewards(List<RewardModel> rewards)
    {
        foreach (RewardModel reward in rewards)
        {
            if (!DuplicateRewards.Contains(reward))
                DuplicateRewards.Add(reward);
        }
    }
}
