using System;
using System.Collections.Generic;
using ResourceAssets;
using SYSALIN.Rewards;
using UnityEngine;

namespace Client.Player.Interactions
{
    public partial class ContextInfo
    {
        /// <summary>
        /// The rewards the interaction gives.
        /// </summary>
        [SerializeField] public List<InteractionReward> Rewards = new List<InteractionReward>();
    }

    /// <summary>
    /// One reward of an interaction: an asset id with its amount, or a reward made at run time.
    /// </summary>
    [Serializable]
    public class InteractionReward
    {
        public RewardGuidMapping GUIDMapping = new RewardGuidMapping();

        public InteractionReward()
        {
        }

        public InteractionReward(RewardModel rewardModel)
        {
            GUIDMapping = new RewardGuidMapping { Guid = rewardModel.Guid, Amount = rewardModel.Quantity, _rewardModel = rewardModel };
        }
    }

    /// <summary>
    /// The asset id a reward is made from.
    /// </summary>
    [Serializable]
    public class RewardGuidMapping
    {
        public GUIDUnion Guid;
        public int Amount = 1;
        public RewardModel _rewardModel;

        public bool IsUnassigned() => _rewardModel == null && (Guid == null || Guid.IsUnassigned());

        /// <summary>
        /// The reward: the one given, else one made from the id.
        /// </summary>
        public bool TryGetRewardModel(out RewardModel rewardModel)
        {
            rewardModel = _rewardModel ?? (IsUnassigned() ? null : new RewardModel(Guid, Amount));
            return rewardModel != null;
        }
    }
}
