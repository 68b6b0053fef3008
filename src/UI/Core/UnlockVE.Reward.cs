using SYSALIN.Rewards;
using UnityEngine.UIElements;

namespace UI.Core
{
    public partial class UnlockVE
    {
        /// <summary>
        /// The reward this unlock shows; null for an unlock made from a GUID alone.
        /// </summary>
        public RewardModel RewardModel;

        /// <summary>
        /// The reward's own view, shown inside this unlock.
        /// </summary>
        public VisualElement RewardModelView
        {
            get => _rewardModelView;
            set
            {
                if (_rewardModelView == value)
                    return;
                _rewardModelView?.RemoveFromHierarchy();
                _rewardModelView = value;
                if (value != null)
                    Add(value);
            }
        }

        private VisualElement _rewardModelView;

        public UnlockVE()
        {
        }

        /// <summary>
        /// An unlock for the reward, showing its view, shown with the given display, and marked new.
        /// </summary>
        public UnlockVE(RewardModel reward, VisualElement view, DisplayStyle display, bool isNew = true)
        {
            AddToClassList(UNLOCK_STYLE);
            RewardModel = reward;
            RewardModelView = view;
            style.display = display;
            IsNew = isNew;
        }
    }
}
