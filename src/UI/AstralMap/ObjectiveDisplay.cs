/*
 * Holds the state of ObjectiveDisplay, the panel that describes one map sector: the UI Toolkit
 * elements for its header, body, rewards, supply drop, twists and difficulty, the prefabs that
 * fill them, its buttons and its current ESectorState. OnDestinationSelected passes a chosen
 * sector on to listeners.
 */
using SYSALIN.Game;
using SYSALIN.Game.Scenarios;
using SYSALIN.Ship.Hull;
using Client.Player;
using Client.Player.Interactions;
using Gameplay.Ship.VoidJump;
using Gameplay.Utilities;
using System;
using System.Collections.Generic;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.AstralMap
{
    public partial class ObjectiveDisplay
    {
        public const string OBJECTIVE_STATE_STYLE = "astral-objective-action";
        /// <summary>
        /// AstralTableUI and QuestProgressionItem hold the same class name string, so changing only
        /// one copy makes them style different classes.
        /// </summary>
        public const string OBJECTIVE_DIFFICULTY = "quest-item-difficulty";
        public const string INTERDICTION_STATE_STYLE = "astral-objective__interdiction";
        public const string NO_TWISTS_STYLE = "astral-objective-no-twists";
        public const string NO_REWARDS_STYLE = "astral-objective-no-rewards";
        public const string ENDLESS_PANEL_STYLE = "quest-item-type__difficulty";


        /// <summary>
        /// Readonly references can be set only in this class's constructor or field initializers,
        /// while the other fields can be swapped at any time.
        /// </summary>
        public readonly StateVE _container;
        public readonly StateVE _difficultyCircle;
        public readonly VisualElement _objectivePanel;
        public readonly VisualElement _descriptionPanel;
        public readonly VisualElement _sessionPanel;
        public readonly VisualElement _exitSectorPanel;
        public readonly VisualElement _icon;
        public readonly VisualElement _rewardContainer;
        public readonly VisualElement _supplyDrop;
        public readonly VisualElement _supplyDropContainer;
        public readonly VisualElement _twistContainer;
        public readonly VisualElement _actionButtonGlow;
        public readonly Label _header;
        public readonly Label _body;
        public readonly Label _supplyDropLabel;
        public readonly Label _rewardsLabel;
        public readonly Button _actionButton;
        public readonly Button _lockEndButton;
        public readonly Button _lockSaveButton;
        public readonly Button _backButton;
        public VisualTreeAsset _twistPrefab;
        public VisualTreeAsset _itemRewardPrefab;
        public VisualTreeAsset _difficultyMarker;
        public LabelSizer _twistsLabelSizer;
        public SplitChoicePanel _splitChoicePanel;
        public ESectorState _state;
        public AstralMapController _controller;
        public VoidJumpSystem _voidJumpSystem;
        public UIObjective _displayedSector;
        public Color _glowColor;
        public Sprite _carePackageIcon;
        /// <summary>
        /// Holds one ContextInfo per modifier; reading it through the indexer with a modifier that
        /// has no entry throws KeyNotFoundException.
        /// </summary>
        public Dictionary<DifficultyModifier, ContextInfo> DifficultyInfos;
        public ContextInfo _prematureQuestFinish;
        public ContextInfo _prematureExitVector;
        public ModifiableInt _voidJumpCapable;
        public bool _runActionButtonAnimation;
        public UIObjective ExitSector;
        public UIObjective SafeSector;
        public bool _endless;
        public bool VectorOrDestinationSelected;
        public TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData> _saveButtonTooltip;

        /// <summary>
        /// This is null while nothing subscribes, so code that raises it has to check for null
        /// first, for example with ?.Invoke.
        /// </summary>
        public event Action<UIObjective> OnDestinationSelected;

        /// <summary>
        /// The values are numbered 0 to 7 in the order written, so a default ESectorState, which is
        /// what _state holds until it is assigned, is PlotVector.
        /// </summary>
        public enum ESectorState
        {
            PlotVector,
            ClearVector,
            SelectDestination,
            LockedDestination,
            ClearJumpDestination,
            Interdicted,
            MidJump,
            NotAvailable,
        }
    }
}
