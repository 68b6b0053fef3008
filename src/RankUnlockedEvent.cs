using UnityEngine;

/// <summary>
/// A reward of a rank (or favor level) was unlocked.
/// </summary>
public class RankUnlockedEvent
{
    /// <summary>
    /// The rank of the reward's unlock cost (favor levels from RankManager.FAVOR_REQUIREMENT_START).
    /// </summary>
    public readonly long Rank;

    public readonly Sprite RewardSprite;

    public RankUnlockedEvent(long rank, Sprite rewardSprite)
    {
        Rank = rank;
        RewardSprite = rewardSprite;
    }
}
