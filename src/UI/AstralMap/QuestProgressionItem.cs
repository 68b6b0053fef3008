/*
 * Holds one entry of QuestProgressionPanel: icon, name, difficulty circle, tooltip and quest type.
 * The panel reads _uiObj to judge completion and toggles the current and hovered classes on _root.
 */
using Client.Player.Interactions;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.AstralMap
{
    public partial class QuestProgressionItem
    {
        public const string PROGRESSION_ITEM = "quest-progression-item";
        public const string PROGRESSION_TYPE = "quest-progression-type";
        public const string PANEL_ITEM = "quest-progression-panel-item";
        public const string OBJECTIVE_DIFFICULTY = "quest-item-difficulty";

        public VisualElement Icon;
        public Label Name;
        public StateVE _root;
        public StateVE _difficultyCircle;
        public ProgressionQuestType _type;
        public TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData> _manipulator;
        /// <summary>
        /// Can be null; the panel then counts the entry as not completed.
        /// </summary>
        public UIObjective _uiObj;
        public ContextInfo _infoOverride;

        /// <summary>
        /// None is 0, so it is the value _type holds until it is assigned.
        /// </summary>
        public enum ProgressionQuestType
        {
            None,
            Normal,
            Side,
            Boss,
            System,
            SystemHub,
        }
    }
}
