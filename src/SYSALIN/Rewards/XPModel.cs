using System;

namespace SYSALIN.Rewards
{
    /// <summary>
    /// A reward that gives experience.
    /// </summary>
    public interface IGiveRewardExp
    {
        int GetRewardExp();
    }

    /// <summary>
    /// An amount of experience given as a reward.
    /// </summary>
    [Serializable]
    public class XPModel : RewardModel, IGiveRewardExp
    {
        public int amount;

        public int GetRewardExp() => amount;
    }
}
