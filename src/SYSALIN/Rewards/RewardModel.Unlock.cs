using UnityEngine;
using UnityEngine.UIElements;

namespace SYSALIN.Rewards
{
    public partial class RewardModel
    {
        public RewardState State = RewardState.Locked;

        /// <summary>
        /// What unlocking the reward costs: the rank or favor level and the XP it takes.
        /// </summary>
        public RewardCosts Costs = new RewardCosts();

        public Sprite RewardSprite;

        /// <summary>
        /// The element that shows the reward; made on first use.
        /// </summary>
        public VisualElement View
        {
            get
            {
                if (_view == null)
                {
                    _view = new VisualElement();
                    _view.AddToClassList("reward-view");
                }
                return _view;
            }
            set => _view = value;
        }

        private VisualElement _view;

        /// <summary>
        /// The progress shown towards the reward; null when none is shown.
        /// </summary>
        public object Progress;

        public bool Started { get; private set; }

        /// <summary>
        /// Starts showing the reward: its view carries its state.
        /// </summary>
        public void Start()
        {
            Started = true;
            ApplyState();
        }

        public void Unlock()
        {
            State = RewardState.Unlocked;
            ApplyState();
        }

        private void ApplyState()
        {
            foreach (RewardState state in System.Enum.GetValues(typeof(RewardState)))
                View.EnableInClassList("reward-" + state.ToString().ToLowerInvariant(), state == State);
        }
    }

    /// <summary>
    /// Where a reward is in being earned.
    /// </summary>
    public enum RewardState
    {
        Locked,
        Unlockable,
        Unlocked,
        Claimed
    }

    /// <summary>
    /// The costs of a reward.
    /// </summary>
    public class RewardCosts
    {
        public RewardCost UnlockCost = new RewardCost();

        /// <summary>
        /// What unlocking the reward hands out (an UnlockData for an item unlock).
        /// </summary>
        public RewardPayload OnUnlockReward = new RewardPayload();

        /// <summary>
        /// What a duplicate gives back instead: the currency (Property) and its amount.
        /// </summary>
        public RewardCost DuplicateReward = new RewardCost();
    }

    /// <summary>
    /// The thing a reward hands out; null when it hands out nothing.
    /// </summary>
    public class RewardPayload
    {
        public object Value;
    }

    /// <summary>
    /// A cost: the rank (or favor level from RankManager.FAVOR_REQUIREMENT_START) it is reached
    /// at, and the XP amount it gives.
    /// </summary>
    public class RewardCost
    {
        public long Property;
        public RewardCostValue Value = new RewardCostValue();
    }

    public class RewardCostValue
    {
        public long Amount;
    }
}
