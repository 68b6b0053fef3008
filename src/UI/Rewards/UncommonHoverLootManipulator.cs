/*
 * Adds a hover USS class to the target while the mouse is over it, but only for rewards rarer than
 * Common. Leaving always removes the class.
 */
using SYSALIN.Ship.Object;
using UnityEngine.UIElements;

namespace UI.Rewards
{
    /// <summary>
    /// Highlights a reward above common rarity while the pointer is over it.
    /// </summary>
    public class UncommonHoverLootManipulator : Manipulator
    {
        public const string HOVER_STYLE = "metem-reward__hover";

        public readonly RewardVE reward;

        /// <summary>
        /// target is not set here. It is set when an element adds this manipulator, and that also
        /// registers the callbacks.
        /// </summary>
        public UncommonHoverLootManipulator(RewardVE reward)
        {
            this.reward = reward;
        }

        public override void RegisterCallbacksOnTarget()
        {
            target.RegisterCallback<MouseEnterEvent>(OnEnter);
            target.RegisterCallback<MouseLeaveEvent>(OnLeave);
        }

        public override void UnregisterCallbacksFromTarget()
        {
            target.UnregisterCallback<MouseEnterEvent>(OnEnter);
            target.UnregisterCallback<MouseLeaveEvent>(OnLeave);
        }

        public void OnEnter(MouseEnterEvent evt)
        {
            // Relies on RarityType's order: any value above Common counts as uncommon.
            if (reward.Rarity > RarityType.Common)
                target.AddToClassList(HOVER_STYLE);
        }

        public void OnLeave(MouseLeaveEvent evt)
        {
            // Removing a class the element does not have does nothing, so this runs without any
            // rarity check.
            target.RemoveFromClassList(HOVER_STYLE);
        }
    }
}
