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
        public XPModel()
        {
            Value = new ExperienceModel();
        }

        /// <summary>
        /// The experience given; the reward's quantity.
        /// </summary>
        public int amount
        {
            get => Quantity;
            set => Quantity = value;
        }

        public int GetRewardExp() => amount;
    }

    /// <summary>
    /// Experience as the entity a reward gives.
    /// </summary>
    public class ExperienceModel : EntityModel
    {
        public ExperienceModel()
        {
            Name = "XP";
        }

        public override EntityType Type => EntityType.Experience;
    }
}
