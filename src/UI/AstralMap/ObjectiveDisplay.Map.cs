using System;
using Gameplay.Ship.VoidJump;
using Photon.Pun;
using SYSALIN.Game.Scenarios;
using UnityEngine.UIElements;

namespace UI.AstralMap
{
    /// <summary>
    /// The detail panel on the astral map's layout: a selected sector is shown with its action
    /// button, which sets it as the void drive's destination.
    /// </summary>
    public partial class ObjectiveDisplay
    {
        public ObjectiveDisplay(AstralMapController controller, VisualElement root)
        {
            _controller = controller;
            _container = root.Q<StateVE>("objective-display");
            _objectivePanel = _container.Q("objective-panel");
            _header = _container.Q<Label>("objective-header");
            _body = _container.Q<Label>("objective-body");
            _actionButton = _container.Q<Button>("objective-action");
            _backButton = _container.Q<Button>("objective-back");
            _twistPrefab = controller.TwistPrefab;
            _itemRewardPrefab = controller.ItemRewardPrefab;
            _difficultyMarker = controller.DifficultyMarker;
            _prematureQuestFinish = controller.PrematureQuestFinish;
            _prematureExitVector = controller.PrematureExitVector;

            _actionButton.clicked += SelectDestination;
            _backButton.clicked += () => Show(null);
            controller._selector.OnSelected += Show;
            Show(null);
        }

        /// <summary>
        /// Raised with an objective and its new state when an objective of the scenario changes
        /// state.
        /// </summary>
        public event Action<Objective, ObjectiveState> OnStateUpdate
        {
            add => Objective.OnObjectiveStateChanged += value;
            remove => Objective.OnObjectiveStateChanged -= value;
        }

        public QuestProgressionPanel.ElementActivity gameObject => new QuestProgressionPanel.ElementActivity(_container);

        /// <summary>
        /// Starts the panel on the scenario's map: nothing shown, the crew to select a destination.
        /// </summary>
        public void Init(ScenarioService scenario)
        {
            _voidJumpSystem = _controller._voidJumpSystem;
            _endless = _controller._endless;
            VectorOrDestinationSelected = false;
            _state = ESectorState.SelectDestination;
            Show(null);
        }

        /// <summary>
        /// The objective the owner stands for.
        /// </summary>
        public Objective GetInstance(Objective.ObjectiveOwner owner)
        {
            return owner?.objective;
        }

        /// <summary>
        /// Takes the map's exit and safe sectors over once the map is built.
        /// </summary>
        public void Extract()
        {
            ExitSector = _controller.GetObjective(_controller._exitSector);
            SafeSector = _controller.GetObjective(_controller._safeSector);
            _endless = _controller._endless;
        }

        /// <summary>
        /// Shows the sector's detail, or hides the panel for none. The sector the ship is in can't
        /// be chosen.
        /// </summary>
        public void Show(UIObjective sector)
        {
            _displayedSector = sector;
            if (sector == null)
            {
                _container.style.display = DisplayStyle.None;
                return;
            }

            _state = sector.Sector == SectorController.CurrentSector ? ESectorState.NotAvailable : ESectorState.SelectDestination;
            _header.text = sector.title;
            _body.text = sector.SubTitle ?? string.Empty;
            _actionButton.SetEnabled(_state == ESectorState.SelectDestination);
            _container.style.display = DisplayStyle.Flex;
        }

        /// <summary>
        /// Sets the shown sector as the void drive's destination, on every client, and finalizes
        /// it as the map's target.
        /// </summary>
        public void SelectDestination()
        {
            if (_displayedSector == null || _state != ESectorState.SelectDestination || _voidJumpSystem == null)
                return;

            int index = GameSessionDataManager.ActiveSession.Route.SectorCollection.Sectors.IndexOf(_displayedSector.Sector);
            if (index < 0)
                return;

            _voidJumpSystem.photonView.RPC(nameof(VoidJumpSystem.SetDestinationSector), RpcTarget.All, index);
            VectorOrDestinationSelected = true;
            _state = ESectorState.LockedDestination;
            _actionButton.SetEnabled(false);
            _controller._selector.FinalizeTarget(_displayedSector);
            OnDestinationSelected?.Invoke(_displayedSector);
        }
    }
}
