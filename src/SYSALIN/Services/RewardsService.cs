using System;
using System.Collections.Generic;

namespace SYSALIN
{
    /// <summary>
    /// Collects the reward requests sent to the player's rewards tab; listeners hear each one.
    /// </summary>
    public class RewardsService
    {
        public static RewardsService Get { get; } = new RewardsService();

        private readonly List<RewardData> _requests = new List<RewardData>();

        public IReadOnlyList<RewardData> Requests => _requests;

        public event Action<RewardData> RewardRequested;

        public void SendRewardRequest(RewardData reward)
        {
            _requests.Add(reward);
            RewardRequested?.Invoke(reward);
        }
    }

    /// <summary>
    /// A reward for the rewards tab: the id of the rewarded asset, as text.
    /// </summary>
    public class RewardData
    {
        public readonly string AssetGuid;

        public RewardData(string assetGuid)
        {
            AssetGuid = assetGuid;
        }
    }
}
