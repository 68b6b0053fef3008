/*
 * Turns game data into hover tooltips on UI Toolkit elements. The Mutator overload maps a
 * mutator's display data to a ContextHoverData and passes it to the ContextHoverData overload,
 * which wraps it in a tooltip manipulator and attaches it to the given element.
 */
namespace UI
{
    using Gameplay.Mutators;
    using ResourceAssets;
    using UI.Core;
    using UnityEngine;
    using UnityEngine.UIElements;
    public static class UIToolkitDataExtensions
    {
        #region CONTEXT INFO
        public static TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData> MakeTooltip(this Mutator mutator, VisualElement root, bool unlockInfo, out AchievementDef connectedAchievement)
        {
            var displayData = mutator.GetMutatorDisplayData();
            connectedAchievement = displayData.connectedAchievement;
            // Only a linked achievement that reports locked hides the mutator; no linked
            // achievement counts as unlocked.
            bool lockedByAchievement = connectedAchievement != null && connectedAchievement.IsLocked();

            // While locked, the label reads as the achievement tooltip, a colon and "?????" in
            // place of the token name; the body text is null whenever unlockInfo is true.
            var data = new ContextHoverData
            {
                Label = $"{(lockedByAchievement ? AssetHelper.TryGetAchievmentTooltip(connectedAchievement) + ": " : "")}{(lockedByAchievement ? "?????" : displayData.TokenName)}",
                Text = unlockInfo ? null : displayData.TokenText,
                State = mutator.IsBonus() ? "bonus" : "penalty",
                IconSprite = displayData.DisplaySprite,
                LockIconSprite = displayData.LockSprite
            };

            TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData> tool
                = (data).MakeTooltip(root, TooltipDirection.Relative);
            return tool;
        }

        /// <summary>
        /// Shows the hover data as a tooltip when the pointer enters the element.
        /// </summary>
        public static TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData> MakeTooltip(this ContextHoverData data, VisualElement root, TooltipDirection direction = TooltipDirection.Relative)
        {
            var tool = new TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData>(data)
            {
                Direction = direction
            };
            // With a null root the manipulator is still built and returned but attached to
            // nothing.
            root?.AddManipulator(tool);
            return tool;
        }
        #endregion CONTEXT INFO
    }
}
