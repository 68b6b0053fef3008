using System;
using System.Collections.Generic;
using SYSALIN.Rewards;

/// <summary>
/// Holds a rank interval and a list of rewards, serialized for the inspector.
/// </summary>
[Serializable]
public class PlayerFavorRankRewardConfig
{
    public int RewardLevelInterval;
    public List<RewardModel> Rewards;
}
