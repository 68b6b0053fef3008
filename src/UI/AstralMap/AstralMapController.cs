/*
 * Builds and drives the astral map shown at the ship terminal. Start looks up the UI elements,
 * creates the selector and sector display, and subscribes to the state machine, quest progress,
 * area and quest event services. A scoped state change calls Init, which resets the existing
 * markers and starts InitRoutine; after four frames that routine creates a starting marker at the
 * origin and one marker per sector of the current solar system, then sets _mapReady. Later service
 * events (section change, sector set, target change, quest finished) change marker states, the
 * exit sector and the connection shown on the table, all through the shared _uiObjectives and
 * _currentProgressionHistory lists. Terminal toggles and the power drain show or hide the map
 * container, and OnDestroy removes the handlers again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;
using System.Linq;
using SYSALIN.Client.Ship.Modules.Mediators;
using Gameplay.Quests;
using Gameplay.Ship.VoidJump;
using Gameplay.Power;
using SYSALIN.Game.Scenarios;
using Code.Gameplay;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Game;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.Client.Ship;
using Objective = SYSALIN.Game.Scenarios.Objective;
using SYSALIN.Network;
using ContextInfo = Client.Player.Interactions.ContextInfo;

namespace UI.AstralMap
{
    public partial class AstralMapController : MonoBehaviour
    {
        /// <summary>
        /// Picks how CreateSector asks the astral table for a marker: Mission and Starting pass
        /// true to _astralTable.Init, Exit passes false.
        /// </summary>
        public enum SectorType { Mission, Starting, Exit }

        /// <summary>
        /// Placement tuning read by GetRandomSectorRadialPosition and CreateProgressionHistoryItem;
        /// only the y component of the Vector2 ranges below is read there.
        /// </summary>
        [System.Serializable]
        public class AstralSectorPositionConfig
        {
            /// <summary>
            /// Placement ids at or above this value use the extra angle range and DistanceRangeMax;
            /// CreateProgressionHistoryItem also compares it with a section's progression index to
            /// pick Mission over Starting.
            /// </summary>
            public int rangeExtraIndex;
            public int rangeExtraIndexNext;
            /// <summary>
            /// Its y value divided by SliceSeparatorLineAngle gives the number of slices, which
            /// must be at least 1 for placement.
            /// </summary>
            public Vector2 AnchorAngleRange;
            /// <summary>
            /// Its y value is the largest distance used for placement ids below rangeExtraIndex.
            /// </summary>
            public Vector2 DistanceRangeMin;
            /// <summary>
            /// Its y value is the largest distance used for placement ids at or above
            /// rangeExtraIndex.
            /// </summary>
            public Vector2 DistanceRangeMax;
            /// <summary>
            /// Replaces AnchorAngleRange for placement ids at or above rangeExtraIndex.
            /// </summary>
            public Vector2 AnchorAngleRangeExtra;
            public Vector2 DistanceRangeExtra;
            /// <summary>
            /// Scales the final radial position and the radius step between progression history
            /// markers.
            /// </summary>
            public float DistanceFromSunMultiplier;
        }

        [System.Serializable]
        public class SystemInfo
        {
            public SolarSystem system;
            public ContextInfo info;
        }

        public TerminalModuleMediator Terminal;

        public UIDocument UIDoc;

        public VisualTreeAsset CurrentMarker;

        public VisualTreeAsset QuestProgressionMarker;

        public VisualTreeAsset DifficultyMarker;

        public VisualTreeAsset TwistPrefab;

        public VisualTreeAsset ItemRewardPrefab;

        /// <summary>
        /// Degrees between neighbouring sector slices; the isNext placement uses half of it, and
        /// the random jitter is a quarter or an eighth of it.
        /// </summary>
        public const float SliceSeparatorLineAngle = 50f;

        public DifficultyContextSerializedDictionary DifficultyInfos;
        public List<SystemInfo> SystemInfos;
        public List<ContextInfo> ProgressionPlaceholderInfos;

        /// <summary>
        /// Created fresh in Start (never serialized); its count shifts placement ids and it is
        /// handed to the table when connections are refreshed.
        /// </summary>
        [System.NonSerialized]
        [HideInInspector] public List<int> SectorsVisitedHistory;

        public Transform ExitSectorAnchor;

        public Transform SunAnchor;

        /// <summary>
        /// Every marker on the map: the starting marker, one per system sector and one per
        /// progression history item. Lookups by sector return the first match in list order.
        /// </summary>
        public List<UIObjective> _uiObjectives;
        /// <summary>
        /// One marker per quest section, added by CreateProgressionHistoryItem; InitSections and
        /// FillProgressionHistoryGeneric index it with the progression panel's section index.
        /// </summary>
        public List<UIObjective> _currentProgressionHistory;
        public AstralSectorPositionConfig positionConfig;
        public AstralTableUI _astralTable;
        public ObjectiveDisplay _sectorDisplay;
        public AstralMapModelPreviewController _previewController;

        public ObjectiveSelector _selector;

        public VisualElement _container;
        public VisualElement _selectorContainer;
        public VisualElement _sessionPanel;
        public StateVE _interdictionRiskState;
        public Label _jumpStageCounter;
        public Label _interdictionRiskPercent;
        public VoidJumpSystem _voidJumpSystem;
        public QuestProgressionPanel _progressionPanel;
        public UIObjective _startingSector;
        public UIObjective _lastSector;
        public GameSessionSector _exitSector;
        public GameSessionSector _safeSector;

        public PowerDrain _powerDrain;

        /// <summary>
        /// Set by OnObjectiveSelected and given to the preview controller when the ship first
        /// arrives in a sector.
        /// </summary>
        public UIObjective _selected;
        public bool _toggled;
        /// <summary>
        /// Set on the first non-null sector arrival and cleared by VoidEntered or a null sector; it
        /// guards the one-time power fluctuation subscription and decides whether Focus touches the
        /// preview.
        /// </summary>
        public bool _inSector;
        public bool _gameStart;

        /// <summary>
        /// True when the session quest includes an EndlessQuest; markers then get their targets
        /// from the session route, and InitSections returns early.
        /// </summary>
        public bool _endless;
        
        /// <summary>
        /// Set when InitRoutine finishes; DelayedMapGeneration waits on it, and ToggleUI refreshes
        /// the progression panel on close only once it is set.
        /// </summary>
        public bool _mapReady;
        /// <summary>
        /// Update refreshes the progression panel each frame only while this is set; powering off
        /// and entering the void clear it.
        /// </summary>
        public bool _hasOpenedOnce;
        public bool _localPlayerInTerminal;
        /// <summary>
        /// Set from the station's flag on endless sector entry; while it is set SectionChanged does
        /// nothing, and the next InitQuest switches systems instead of rebuilding the current map.
        /// </summary>
        public bool _newSystem;

        public int _nextSystemIndex;
        public int _stageCounter;
        public AutoUnsubscribeCollection _listeners;

        public List<UIObjective> UIObjectives
        {
            get { return _uiObjectives; }
        }

        public ContextInfo PrematureQuestFinish;
        public ContextInfo PrematureExitVector;
        
        public void Start()
        {
            // An instance in the scene that is currently active turns itself off; setup continues
            // only for instances loaded into another scene.
            if (this.gameObject.scene == UnityEngine.SceneManagement.SceneManager.GetActiveScene())
            {
                this.gameObject.SetActive(false);
                return;
            }
            
            _listeners = new();

            // Service subscriptions are made through _listeners; OnDestroy disposes it and also
            // removes each of these handlers explicitly.
            _listeners.SubscribeSafe(delegate
            {
                ServiceLocator.Instance.Get<StateMachineService>().ScopedStateChanged += Init;
                ServiceLocator.Instance.Get<QuestProgressService>().SectionChanged += SectionChanged;
                ServiceLocator.Instance.Get<AreaService>().SectorSet += SectorSet;
                ServiceLocator.Instance.Get<AreaService>().TargetChanged += TargetChanged;

                ServiceLocator.Instance.Get<QuestEventService>()._finished += InitQuest;
            });

            // Elements are found by name, so the UXML must contain each of these names for the
            // fields below to be set.
            _interdictionRiskState = UIDoc.rootVisualElement.Q<StateVE>("interdiction-risk-container");
            _interdictionRiskPercent = UIDoc.rootVisualElement.Q<Label>("interdiction-chance-txt");
            _voidJumpSystem = GameObject.FindAnyObjectByType<VoidJumpSystem>();
            _jumpStageCounter = UIDoc.rootVisualElement.Q<Label>("jump-stage-txt");
            _sessionPanel = UIDoc.rootVisualElement.Q<VisualElement>("session-panel");
            _container = UIDoc.rootVisualElement.Q<VisualElement>("astral-map");
            _selectorContainer = UIDoc.rootVisualElement.Q<VisualElement>("selector-container");
            _progressionPanel = UIDoc.rootVisualElement.Q<QuestProgressionPanel>();
            // The progression panel gets its marker template here, before any history item is
            // added.
            _progressionPanel._prefab = QuestProgressionMarker;
            _selector = new ObjectiveSelector(_selectorContainer);
            _sectorDisplay = new ObjectiveDisplay(this, UIDoc.rootVisualElement);
            // ??= keeps lists that serialization already filled; SectorsVisitedHistory is not
            // serialized and is always made new.
            _uiObjectives ??= new List<UIObjective>();
            _currentProgressionHistory ??= new List<UIObjective>();
            ProgressionPlaceholderInfos ??= new List<ContextInfo>();
            SectorsVisitedHistory = new List<int>();
            Terminal.OnTerminalToggle += OnTerminalToggle;
            // Power changes decide whether the terminal and the map container are visible (see
            // PoweredStateChanged).
            _powerDrain.OnToggle += PoweredStateChanged;
        }
        /// <summary>
        /// Runs when the quest progress service moves to another section, or when the panel's
        /// section selector raises the same event. It is skipped while a new system is pending,
        /// adds a history marker for a section seen for the first time, re-targets the map through
        /// InitSections, and lets the panel finish once every section is complete.
        /// </summary>
        public void SectionChanged(GameSessionSection current, GameSessionSection next)
        {
            if (_newSystem)
                return;

            // A section gets a history marker from its first sector only once; Exists stops a
            // repeated event for the same section from adding a second one.
            if (current != null && current.sectors.Count > 0 && !_currentProgressionHistory.Exists(x => x.Section == current))
                _progressionPanel.AddItem(CreateProgressionHistoryItem(current, current.sectors[0]), current);

            InitSections(current, next, null);
            CheckForGameStart(null);

            if (_progressionPanel.AreAllSectionsComplete())
            {
                _progressionPanel.OnAllSectionsCompleted();
            }
        }

        /// <summary>
        /// A null quest leaves the previous index in place, so InitQuest then switches to that
        /// system again.
        /// </summary>
        public void GetNextSystemIndex(EndlessQuest eq)
        {
            if (eq != null)
                _nextSystemIndex = eq.SystemIndex;
        }

        /// <summary>
        /// Only endless mode reacts: every marker gets its route target again, then the current
        /// objective is handled as a Reveal. UpdateState reads the current objective from the
        /// scenario service and not from its first argument, so null is passed.
        /// </summary>
        public void TargetChanged(GameSessionSector obj)
        {
            if (_endless)
            {
                SetEndlessTargets();
                UpdateState(null!, ObjectiveState.Reveal);
            }
        }

        /// <summary>
        /// Runs when the area service sets a sector; a null sector is ignored. The first arrival
        /// after being outside a sector focuses the preview on _selected and subscribes once to
        /// power fluctuation; _inSector keeps later arrivals from adding that handler again. The
        /// exit sector is then taken from the first Exit-type marker, which must exist.
        /// </summary>
        public void SectorSet(GameSessionSector obj)
        {
            if (obj == null)
                return;

            if (!_inSector)
            {
                _previewController.InSectorFocus(_selected);
                _listeners.SubscribeSafe(delegate { _powerDrain._agent.PowerConsumeEvents.OnPowerFluctuate += (who, baseDemand, demandModifiedByBattery, requestedPower, willOverflowThreshold) => PowerConsumption.ResetInterdictionRisk(who, willOverflowThreshold, baseDemand, requestedPower); });
                _inSector = true;
            }

            if (!_gameStart)
                _gameStart = true;

            _exitSector = _uiObjectives.Find(x => x.ObjectiveType == UIObjective.ObjType.Exit).Sector;
        }

        public void OnDestroy()
        {
            // A copy that disabled itself in Start set nothing up (Start makes the history list
            // only past that check), so there is nothing to undo.
            if (SectorsVisitedHistory == null)
                return;

            // Disposing _listeners comes before the explicit removals below; the texts and risk
            // state are put back to their zero values.
            _listeners.Dispose();

            _interdictionRiskPercent.text = "0.00%";
            _jumpStageCounter.text = "0";

            _interdictionRiskState.SetState(0);


            ServiceLocator.Instance.Get<StateMachineService>().ScopedStateChanged -= Init;
            ServiceLocator.Instance.Get<QuestProgressService>().SectionChanged -= SectionChanged;
            ServiceLocator.Instance.Get<AreaService>().SectorSet -= SectorSet;
            Terminal.OnTerminalToggle -= OnTerminalToggle;
            ServiceLocator.Instance.Get<AreaService>().TargetChanged -= TargetChanged;
            ServiceLocator.Instance.Get<QuestEventService>()._finished -= InitQuest;

            _progressionPanel._selector.OnCardSelection -= ToggleUI;
            _progressionPanel._selector._sec.OnSectionChange -= SectionChanged;
            _astralTable.OnHoverChange -= HoverChanged;
            _selector.OnTargetFinalize -= OnObjectiveSelected;
        }

        /// <summary>
        /// Hover on focuses the hovered marker; hover off unfocuses every marker, not just the one
        /// that lost hover.
        /// </summary>
        public void HoverChanged(UIObjective obj, bool hoverState)
        {
            if (hoverState)
                Focus(obj, true);
            else
                Unfocus();
        }

        /// <summary>
        /// The argument is not read: the selector's current sector decides. Markers on that sector
        /// turn Selected and the last of them in list order is kept in _selected; all others go
        /// back to Default.
        /// </summary>
        public void OnObjectiveSelected(UIObjective obj)
        {
            foreach (UIObjective o in _uiObjectives)
            {
                if (o.Sector != _selector._current)
                {
                    o.SetState(UIObjective.MapObjectState.Default);
                    continue;
                }

                _selected = o;
                o.SetState(UIObjective.MapObjectState.Selected);
                continue;
            }
        }

        /// <summary>
        /// Matches the ScopedStateChanged signature and is also called with nulls by
        /// InitMapWithAllAvailableObjectives and DelayedMapGeneration. It shows the table and
        /// container, unlocks void jump activation, puts every existing marker back to None with
        /// only Starting markers counted as scanned, and then builds the map in InitRoutine.
        /// </summary>
        public void Init(IState oldState, IState newState)
        {
            _astralTable.gameObject.SetActive(true);
            _container.style.display = DisplayStyle.Flex;

            if (_voidJumpSystem)
                _voidJumpSystem.LockedActivation = false;

            _hasOpenedOnce = true;
            Debug.Log("AM Initiate Routine");

            foreach (UIObjective o in _uiObjectives)
            {
                o.State = UIObjective.MapObjectState.None;
                o.Scanned = o.ObjectiveType == UIObjective.ObjType.Starting;
            }

            StartCoroutine(InitRoutine());
        }

        /// <summary>
        /// Yields two frames, shows the progression panel and makes the local player leave the
        /// terminal, then yields two more frames before any marker is built.
        /// </summary>
        public IEnumerator InitRoutine()
        {
            yield return null;
            yield return null;
                
            _progressionPanel.gameObject.SetActive(true);
            InSessionService.ForPlayer().ExitTerminal();

            yield return null;
            yield return null;

            // Null when the session quest has no EndlessQuest, which later makes _endless false.
            EndlessQuest endlessQuest = (EndlessQuest)Quest.FindQuest(SessionV2._quest, typeof(EndlessQuest));

            UIObjective oo;
            int sectorIndex = 0;

            SolarSystem system = ServiceLocator.Instance.Get<ScenarioService>().CurrentObjective.system;

            // Without a current system the routine ends before UpdateReadyState, so _mapReady
            // keeps its previous value.
            if (!system)
            {
                Debug.Log("no sys waaaaaaaaaaa");
                yield break;
            }

            _sectorDisplay.Init(ServiceLocator.Instance.Get<ScenarioService>());
            // These handlers are added each time the routine gets past the system check.
            _listeners.SubscribeSafe(delegate { _sectorDisplay.OnStateUpdate += UpdateState; });
            _listeners.SubscribeSafe(delegate
            {
                _progressionPanel._selector.OnCardSelection += ToggleUI;
                _progressionPanel._selector._sec.OnSectionChange += SectionChanged;

                _selector.OnTargetFinalize += OnObjectiveSelected;
                //stops nullrefs when new system spawns / terminal emits overheated event and clears system
                if(_voidJumpSystem)
                    _voidJumpSystem.OnOverheated += VoidEntered;
                if (_voidJumpSystem)
                    _voidJumpSystem.OnSectorEnter += SectorEntered;
                _astralTable.OnHoverChange += HoverChanged;
            });

            _endless = endlessQuest != null;
            _startingSector = null;
            _lastSector = null;

            // sectorIndex is still 0 here, so the starting marker is created on every run.
            if (sectorIndex == 0)
            {
                GameSessionSector startingArea =
                    ServiceLocator.Instance.Get<AreaService>().progressionMap.GetStartArea();
                // The marker is created at radius 0 and angle 0 and also placed at (0, 0)
                // explicitly; it is Seen from the start.
                _startingSector = oo = CreateSector(startingArea, 0, 0, SectorType.Starting);
                _uiObjectives.Add(oo);
                oo.name = "Only start";
                oo.position = new Vector2(0, 0);
                oo.ObjectiveType = UIObjective.ObjType.Starting;
                oo.SetState(UIObjective.MapObjectState.Seen);
                oo.Init();
            }

            // Walks this system's slice of the progression sectors while sectorIndex counts from
            // 0: with _sectorIndex 4 and _sectorCount 3, count runs 4, 5, 6 and sectorIndex 0, 1,
            // 2.
            for (int count = system._sectorIndex + sectorIndex;
                 count < system._sectorCount + system._sectorIndex;
                 count++)
            {
                UIObjective.MapObjectState state = UIObjective.MapObjectState.Default;

                // Only the system's first sector starts as Seen; the others start as Default.
                if (sectorIndex == 0)
                    state = UIObjective.MapObjectState.Seen;

                // Divisor for the sine arc in placement: with _sectorIndex 4 and _sectorCount 3 it
                // is 7 for every sector of the system.
                float sectorTotal = system._sectorCount + system._sectorIndex;

                Vector2 position = GetRandomSectorRadialPosition(sectorIndex, sectorTotal);
                // y is passed as the angle and x as the radius, and CreateSector stores them as
                // (radius, angle), so the marker's position is the returned vector unchanged.
                oo = CreateSector(system.progression.Sectors[count], position.y, position.x);

                oo.name = "re-added";
                _uiObjectives.Add(oo);

                sectorIndex++;

                GameSessionSection current = ServiceLocator.Instance.Get<QuestProgressService>().Current;

                if (current != null)
                {
                    // The sector that owns the current section's objective is remembered as
                    // _lastSector.
                    if (system.progression.Sectors[count] == current.objective.owner.sector)
                    {
                        _lastSector = oo;
                        oo.SetState(UIObjective.MapObjectState.Completed);
                    }
                }

                oo.Init();
                
                // Applied after Init, so this Seen or Default state is the one the marker has when
                // the routine continues.
                oo.SetState(state);

                // The first alwaysAvailable sector of the progression becomes _exitSector, and the
                // same search sets _safeSector.
                GameSessionSector exit = system.progression.Sectors.Find(x => x.alwaysAvailable);
                //all variants of exits must be included in the sector list
                if (exit == null)
                {
                    Debug.Log("requested to find a sector that must be available anyway - was not found in the list: " + exit);
                }

                if (exit != null)
                {
                    _exitSector = exit;

                    GameSessionSector safe = system.progression.Sectors.Find(x => x.alwaysAvailable);

                    if (safe != null)
                    {
                        _safeSector = safe;
                    }
                }
            }

            if (_endless)
            {
                SetEndlessTargets();
            }

            // Last steps: the display extracts its state, the selector is told the map is ready,
            // and _mapReady is set, which releases DelayedMapGeneration's wait.
            _sectorDisplay.Extract();
            _selector.MapReady = true;
            UpdateReadyState(true);
        }

        /// <summary>
        /// The history marker at the panel's current section index becomes Seen and every other one
        /// Default; with index 1 and three markers the states are Default, Seen, Default.
        /// </summary>
        public void FillProgressionHistoryGeneric()
        {
            for (int i = 0; i < _currentProgressionHistory.Count; i++)
            {
                _currentProgressionHistory[i].SetState(i == _progressionPanel._sectionIndex ? UIObjective.MapObjectState.Seen : UIObjective.MapObjectState.Default);
            }
        }

        public void UpdateStageCounter()
        {
            _jumpStageCounter.text = _stageCounter.ToString();
        }

        /// <summary>
        /// Maps the scenario's objective state onto a marker state (DEBUG leaves None) and applies
        /// it to the marker on the current objective's sector. The objective argument is not read.
        /// On Completed, matching history markers and their map markers get the same state; on
        /// Reveal, every other marker becomes Seen or Completed and the sector's map data is
        /// flagged.
        /// </summary>
        public void UpdateState(Objective arg1, ObjectiveState arg2)
        {
            UIObjective.MapObjectState updatedState = UIObjective.MapObjectState.None;

            switch (arg2)
            {
                case ObjectiveState.None:
                    updatedState = UIObjective.MapObjectState.None;
                    break;
                case ObjectiveState.Ready:
                    updatedState = UIObjective.MapObjectState.Default;
                    break;
                case ObjectiveState.Reveal:
                    updatedState = UIObjective.MapObjectState.Seen;
                    break;
                case ObjectiveState.Target:
                    updatedState = UIObjective.MapObjectState.Selected;
                    break;
                case ObjectiveState.Completed:
                    updatedState = UIObjective.MapObjectState.Completed;
                    break;
                case ObjectiveState.DEBUG:
                    break;
            }

            UIObjective oo = _uiObjectives.Find(x => x.Sector == ServiceLocator.Instance.Get<ScenarioService>().CurrentObjective.owner.sector);
            if (oo != null)
            {
                oo.SetState(updatedState);
                if (arg2 == ObjectiveState.Completed)
                {
                    // With a starting marker the first section is matched, otherwise the last one;
                    // history markers match when their sector name equals that section's context.
                    GameSessionSection s = _startingSector != null ? ServiceLocator.Instance.Get<QuestProgressService>().First : ServiceLocator.Instance.Get<QuestProgressService>().Last;
                    for (int index = _currentProgressionHistory.Count - 1; index >= 0; index--)
                    {
                        if (s.context != _currentProgressionHistory[index].Sector.name)
                        {
                            continue;
                        }

                        _currentProgressionHistory[index].SetState(updatedState);
                        oo = _uiObjectives.Find(x => x.Sector == _currentProgressionHistory[index].Sector);
                        if (oo != null)
                        {
                            oo.SetState(updatedState);
                        }
                    }
                }
            }
            else
            {
                Debug.LogWarning("no adjust to state: " + arg2 + ">" + ServiceLocator.Instance.Get<ScenarioService>().CurrentObjective.owner.gameObject.name);
            }

            // Returns when there is no current objective or it has no system; table connections
            // and the Reveal handling need one.
            if (ServiceLocator.Instance.Get<ScenarioService>().CurrentObjective is not { system: not null })
                return;

            _astralTable.UpdateConnection(SectorsVisitedHistory);

            if (arg2 == ObjectiveState.Reveal)
            {
                foreach (UIObjective uiObjective in _uiObjectives)
                {
                    // The revealed flag belongs to the current objective's instance, so it is the
                    // same for every marker in this loop.
                    bool state = _sectorDisplay.GetInstance(ServiceLocator.Instance.Get<ScenarioService>().CurrentObjective.owner).GetState(ObjectiveState.Reveal);

                    if (uiObjective.Sector == ServiceLocator.Instance.Get<ScenarioService>().CurrentObjective.owner.sector)
                        continue;

                    // A revealed objective leaves the other markers Seen; an unrevealed one marks
                    // them Completed.
                    UIObjective.MapObjectState s = state ? UIObjective.MapObjectState.Seen : UIObjective.MapObjectState.Completed;

                    uiObjective.SetState(s);
                }

                // Unity's null check: the map flags are written only when the owner's sector
                // object exists.
                if (ServiceLocator.Instance.Get<ScenarioService>().CurrentObjective.owner.sector)
                {
                    ServiceLocator.Instance.Get<ScenarioService>().CurrentObjective.owner.sector.ad_map.infinite = _endless;
                    ServiceLocator.Instance.Get<ScenarioService>().CurrentObjective.owner.sector.ad_map.seen = true;
                }
            }
        }

        /// <summary>
        /// Acts only for a non-null EndlessQuest that is completed with its default section
        /// completed while no exit sector is known; the exit area then comes from the area
        /// service's progression map.
        /// </summary>
        public void CheckForGameStart(EndlessQuest eq)
        {
            if (eq == null)
                return;
            if (eq._completed && eq._defaultCompletedSection && _exitSector == null)
            {
                GameSessionSector exit = ServiceLocator.Instance.Get<AreaService>().progressionMap.GetExitArea();

                if (exit == null)
                {
                    Debug.Log("requested to find a sector that must be available anyway - was not found in the list: " + exit);
                }

                if (exit != null)
                {
                    _exitSector = exit;
                }
            }
        }

        /// <summary>
        /// Runs when a quest finishes. With a new system pending it switches to the system at
        /// _nextSystemIndex, clears the flag and rebuilds the map after generation; otherwise it
        /// rebuilds the current map at once.
        /// </summary>
        public void InitQuest()
        {
            EndlessQuest endlessQuest = (EndlessQuest)Quest.FindQuest(SessionV2._quest, typeof(EndlessQuest));

            GetNextSystemIndex(endlessQuest);

            if (_newSystem)
            {
                SceneGeneration.Get.SwitchSystems(_nextSystemIndex, false);

                _newSystem = false;
                StartCoroutine(DelayedMapGeneration());
                
            }
            else
            {
                InitMapWithAllAvailableObjectives();
            }
        }

        public void InitGenericQuest(Quest quest)
        {

        }

        /// <summary>
        /// Markers, visited history, table and previews are cleared before the selector, and Init
        /// then builds everything again.
        /// </summary>
        public void InitMapWithAllAvailableObjectives()
        {
            Clear();
            _selector.Clear();
            Init(null, null);
        }

        /// <summary>
        /// Gathers each section component's placeholder info, hands the components to the quest
        /// progress service, and clears both the service's history and the local history list.
        /// </summary>
        public void InitProgressionPanel(bool newSystem)
        {
            ProgressionPlaceholderInfos.Clear();

            ProgressionPlaceholderInfos.Clear();

            foreach(QuestProgressionPanel.DisplayVisual sectionVisual in _progressionPanel._sectionComponentList)
            {
                ProgressionPlaceholderInfos.Add(sectionVisual._progressionPlaceHolderInfo);
            }

            QuestProgressService.Get.Initialize(_progressionPanel._sectionComponentList);
            ServiceLocator.Instance.Get<QuestProgressService>().ClearHistory();
            _currentProgressionHistory.Clear();

        }

        /// <summary>
        /// Marks the history marker for the current section Selected, then, outside endless mode,
        /// picks a target marker whose sector becomes _exitSector and moves Selected and Completed
        /// states from the current objective to the next section's marker. current must not be
        /// null, since its context is read first.
        /// </summary>
        public void InitSections(GameSessionSection current, GameSessionSection next, EndlessQuest eq)
        {
            foreach (UIObjective objective in _currentProgressionHistory)
            {
                objective.SetState(current.context == objective.Sector.name ? UIObjective.MapObjectState.Selected : UIObjective.MapObjectState.Default);
            }

            if (_endless)
                return;

            UIObjective target = null;

            if (current._targeted || current._sectionSpecific || !ConstantsInit.Instance._alwaysPickBestPath._FieldObject)
            {
                // Clamped to the last history entry: with two entries and section index 5 the
                // index is 1. The history list must not be empty.
                int index = Mathf.Min(_currentProgressionHistory.Count - 1, _progressionPanel._sectionIndex);
                UIObjective currentHistoryItem = _currentProgressionHistory[index];

                float bestScore = 0;
                float candidateScore = -1;
                bool matched = false;
                // A candidate wins at once when one of its scored keys leads, through its recorded
                // edge, into the section's sector at that key. Otherwise each candidate is rated
                // by the highest score read from the current history item's table for its keys.
                foreach (UIObjective candidate in UIObjectives)
                {

                    //get nearest edge
                    foreach (int key in candidate.posCandidatesScored.Keys)
                    {
                        //if its continueing in the same direction, pick that
                        if (currentHistoryItem.CompareSector(current.progression.Sectors[key]))
                        {
                            int candidateEdgeIndex = candidate.posCandidateHistory[candidate.posCandidatesScored.Keys[key]];

                            if (candidate.posCandidateHistory.ContainsKey(candidateEdgeIndex))
                            {
                                ObjectiveEdge edge = candidate.edges[candidateEdgeIndex];

                                if (current.progression.Sectors[key] == edge.field)
                                {
                                    Debug.Log($"compared! {current.progression.Sectors[key]} == {edge.field}");
                                    target = candidate;
                                    matched = true;
                                    break;
                                }
                            }
                        }

                        float score = currentHistoryItem.posCandidatesScored.Values[key];
                        if (score > candidateScore)
                        {
                            candidateScore = score;
                        }
                    }

                    if (matched)
                        break;

                    // Only scores above the best so far (starting at 0) and below 99 count: scores
                    // 0.4, 0.7 and 120 give the candidate scored 0.7, and a later tie does not
                    // replace an earlier one.
                    if (candidateScore > bestScore && candidateScore < 99)
                    {
                        bestScore = candidateScore;
                        target = candidate;
                    }

                    // Resets the running maximum so each candidate is rated on its own keys.
                    candidateScore = -1;
                }
            }

            // Without a target the marker states and the exit sector stay as they were.
            if (target == null)
                return;
            
            // Every marker goes back to Default before the next section's markers are set.
            _uiObjectives.ForEach(x => x.SetState(UIObjective.MapObjectState.Default));

            _exitSector = target.Sector;

            if (next != null)
            {
                Debug.Log("NEXT InitSections next");
                string name = next.context;
                // The current section's marker is found by sector and the next section's marker by
                // sector name equal to the next context.
                UIObjective currentObjective = _uiObjectives.Find(x => x.Sector == ServiceLocator.Instance.Get<QuestProgressService>().Current.objective.owner.sector);
                UIObjective nextObjective = _uiObjectives.Find(x => x.Sector.name == name);
                if (currentObjective != null && nextObjective != null)
                {
                    // Mission: current becomes Completed and next Selected. Starting: current goes
                    // back to Default and next becomes _lastSector and Selected. Exit: only next
                    // is Selected.
                    switch (currentObjective.ObjectiveType)
                    {
                        case UIObjective.ObjType.Mission:
                            currentObjective.SetState(UIObjective.MapObjectState.Completed);
                            nextObjective.SetState(UIObjective.MapObjectState.Selected);
                            break;
                        case UIObjective.ObjType.Starting:
                            currentObjective.SetState(UIObjective.MapObjectState.Default);
                            _lastSector = nextObjective;
                            if (_lastSector != null) _lastSector.SetState(UIObjective.MapObjectState.Selected);
                            break;
                        case UIObjective.ObjType.Exit:
                            nextObjective.SetState(UIObjective.MapObjectState.Selected);
                            break;
                    }
                }

                if (currentObjective != null && nextObjective != null && _astralTable)
                {
                    // Past the first section the connection from current to next is targeted on
                    // the table, and the previous section's marker is set Selected.
                    if (_progressionPanel._sectionIndex > 0 && currentObjective != null)
                    {
                        if (_astralTable)
                        {
                            Connection connection = _astralTable.FindConnection(currentObjective, nextObjective);
                            if (connection != null)
                                _astralTable.TargetSet(connection);
                        }

                        // The previous section's context has its spaces removed before matching
                        // sector names, so a context "Outer Belt" matches a sector named
                        // "OuterBelt".
                        UIObjective previousObjective = _uiObjectives.Find(x => x.Sector.name == current.progression.Sections[_progressionPanel._sectionIndex - 1].context.Replace(" ", string.Empty));
                        if (previousObjective != null)
                        {
                            // Assigns State directly instead of calling SetState.
                            previousObjective.State = UIObjective.MapObjectState.Selected;
                        }
                    }
                    if (currentObjective.ObjectiveType == UIObjective.ObjType.Mission)
                    {
                        currentObjective.SetState(UIObjective.MapObjectState.Completed);
                    }
                }
            }
        }

        /// <summary>
        /// Places sector i on a fan of slices around the sun. With an anchor range of 200 there are
        /// 4 slices, slice i starts at -50*i degrees, ids in odd groups of 4 shift by another 25
        /// degrees, and a random jitter of up to 12.5 degrees is added. Distance follows a sine
        /// over i, clamped between maxDistance/1.5 and maxDistance: with maxDistance 10 and 4
        /// sectors, i 0 gives 3.83 raised to 6.67, i 1 gives 9.23. isNext halves the slice size,
        /// stagger and jitter.
        /// </summary>
        public UnityEngine.Vector2 GetRandomSectorRadialPosition(int i, float sectorCount, bool isNext = false)
        {
            float angle;
            float distance;
            int sliceCount;

            // The id includes markers that already exist, so it grows as markers are added before
            // each call.
            int id = i + SectorsVisitedHistory.Count + UIObjectives.Count();

            bool extra = false;

            if (id >= positionConfig.rangeExtraIndex)
                extra = true;

            float anchorRange = extra ? positionConfig.AnchorAngleRangeExtra.y : positionConfig.AnchorAngleRange.y;
            if (!isNext)
            {
                // Integer slice count; an anchor range below 50 (25 for isNext) gives 0 and the id
                // division below would divide by zero.
                sliceCount = Mathf.FloorToInt(anchorRange / SliceSeparatorLineAngle);
                float sliceAngle = i * SliceSeparatorLineAngle;

                if (id / sliceCount % 2 != 0)
                {
                    sliceAngle += SliceSeparatorLineAngle / 2;
                }

                float maxDistance = extra ? positionConfig.DistanceRangeMax.y : positionConfig.DistanceRangeMin.y;
                distance = Mathf.Max(Mathf.Min(Mathf.Sin(3.14f * ((i + 0.5f) / sectorCount)) * maxDistance, maxDistance), maxDistance / 1.5f);
                angle = -sliceAngle - UnityEngine.Random.Range(-SliceSeparatorLineAngle / 4f, SliceSeparatorLineAngle / 4f);
            }
            else
            {
                sliceCount = Mathf.FloorToInt(anchorRange / (SliceSeparatorLineAngle / 2));
                float sliceAngle = i * (SliceSeparatorLineAngle / 2);

                if (id / sliceCount % 2 != 0)
                {
                    sliceAngle += (SliceSeparatorLineAngle / 4) / 2;
                }

                float maxDistance = extra ? positionConfig.DistanceRangeMax.y : positionConfig.DistanceRangeMin.y;
                distance = Mathf.Max(Mathf.Min(Mathf.Sin(3.14f * ((i + 0.5f) / sectorCount)) * maxDistance, maxDistance), maxDistance / 1.5f);
                angle = -sliceAngle - UnityEngine.Random.Range(-SliceSeparatorLineAngle / 8f, SliceSeparatorLineAngle / 8f);
            }

            // Rotating the right vector about z by a negative angle turns it clockwise; the unit
            // direction is then scaled by distance times DistanceFromSunMultiplier.
            return ((Vector2)(Quaternion.Euler(0f, 0f, angle) * Vector3.right)).normalized * (distance * positionConfig.DistanceFromSunMultiplier);
        }

        /// <summary>
        /// In endless mode each sector's target is the sector after it on the route.
        /// </summary>
        public void SetEndlessTargets(UIObjective setFor = null)
        {
            // The route order decides each target.
            List<GameSessionSector> route = GameSessionDataManager.ActiveSession.Route.SectorCollection.Sectors;
            // Limits the update to one marker when one is given.
            foreach (UIObjective o in setFor != null ? new List<UIObjective> { setFor } : _uiObjectives)
            {
                o.isEndless = true;
                o.Clear();
                // A sector not on the route has index -1, so +1 gives the route's first sector;
                // the last route sector gets null and no target. For route A, B, C: A targets B, B
                // targets C, C none.
                UIObjective next = GetObjective(route.ElementAtOrDefault(route.IndexOf(o.Sector) + 1));
                if (next != null)
                    o.AddTarget(next);
            }
        }
        
        /// <summary>
        /// Empties the marker list, visited history, table and previews; the progression history
        /// list and selector are left as they are.
        /// </summary>
        public void Clear()
        {
            _uiObjectives.Clear();
            SectorsVisitedHistory.Clear();

            _astralTable.Clear();
            _previewController.Clear();
        }

        /// <summary>
        /// Handler for the void jump system's sector entry. A null sector means the ship left
        /// sectors; otherwise it does the same as SectorSet, including the one-time subscription
        /// and the Exit marker lookup.
        /// </summary>
        public void SectorEntered(GameSessionSector sector)
        {
            if (sector == null)
            {
                this._inSector = false;
            }
            else
            {
                if (!this._inSector)
                {
                    this._previewController.InSectorFocus(this._selected);
                    this._listeners.SubscribeSafe(delegate ()
                    {
                        this._powerDrain._agent.PowerConsumeEvents.OnPowerFluctuate += delegate (IPowerConsumer who, float baseDemand, float demandModifiedByBattery, float requestedPower, float willOverflowThreshold)
                        {
                            PowerConsumption.ResetInterdictionRisk(who, willOverflowThreshold, baseDemand, requestedPower);
                        };
                    });
                    this._inSector = true;
                }
                if (!this._gameStart)
                {
                    this._gameStart = true;
                }
                this._exitSector = this._uiObjectives.Find((UIObjective x) => x.ObjectiveType == UIObjective.ObjType.Exit).Sector;
            }
        }

        /// <summary>
        /// The first context's gameplay component must be a SpaceStationComponent for the cast to
        /// succeed; its flag decides whether the next InitQuest loads another system.
        /// </summary>
        public void OnEndlessEnterSector(GameSessionSector gameSessionSector)
        {
            Debug.Log("ENDLESS ENTER OBNJ");

            _newSystem = ((SpaceStationComponent)gameSessionSector.contexts[0].gameplay_component).EndlessGenetation;
        }

        /// <summary>
        /// Hides the table, waits until solar generation has spawned every parallel section
        /// (polling every 0.1 s) and marks it ready, loads the jump context, waits another 0.9 s,
        /// moves the panel to its first section, then shows the table and waits for _mapReady
        /// before calling Init.
        /// </summary>
        public IEnumerator DelayedMapGeneration()
        {
            _newSystem = false;
            _astralTable.gameObject.SetActive(false);

            yield return new WaitForSeconds(0.1f);
            if (SceneGeneration.Get._isSolarRunning)
            {
                while (SceneGeneration.Get._spawned < SceneGeneration.Get.parallelGenerations.sectionCount)
                {
                    yield return new WaitForSeconds(0.1f);
                }

                SceneGeneration.Get._ready.SetState(true);
            }

            _progressionPanel.IsSoloDockingBay = false;

            yield return null;

            ServiceLocator.Instance.Get<AreaService>().LoadProjectJumpContext();

            yield return new WaitForSeconds(0.9f);

            _progressionPanel.MoveOnFirst();

            _endless = false;
            _astralTable.gameObject.SetActive(true);

            while (!_mapReady)
            {
                Debug.Log("waiting on map ready.....................................");

                yield return new WaitForSeconds(0.1f);
            }
            
            Init(null, null);

            _sectorDisplay.gameObject.SetActive(false);


        }

        /// <summary>
        /// Kept apart from InitRoutine so the ready flag is set only after the whole map is built.
        /// </summary>
        public void UpdateReadyState(bool state)
        {
            _mapReady = state;
        }

        /// <summary>
        /// Called when the void jump system overheats. Clearing the session flags makes the next
        /// sector arrival focus the preview and subscribe again, and resets the texts and risk
        /// state.
        /// </summary>
        public void VoidEntered()
        {
            _inSector = false;
            _toggled = false;
            _localPlayerInTerminal = false;
            _gameStart = false;
            _hasOpenedOnce = false;

            
            // The "0%" format gives "0%" for zero.
            _interdictionRiskPercent.text = (0f).ToString("0%");
            _jumpStageCounter.text = "0";

            _interdictionRiskState.SetState(0);
        }

        public void UpdateSessionPanel()
        {
            Terminal.gameObject.SetActive(true);
        }


        /// <summary>
        /// Remembers whether the local player is at the terminal and shows or hides the map to
        /// match.
        /// </summary>
        public void OnTerminalToggle(bool state)
        {
            _localPlayerInTerminal = state;
            ToggleUI(state);
        }

        public void ForceLeaveTerminal()
        {
            StartCoroutine(_progressionPanel._selector._currentContext._parent.forceclose());
            StartCoroutine(_progressionPanel._selector._currentContext._parent.Leave());
            VI.SetGroup("Force leave terminal", _progressionPanel._selector._currentContext._context, VI.Instructon.deselect);
        }

        /// <summary>
        /// Opening only shows the container. Closing hides it and, once the map is ready, refreshes
        /// the progression panel and moves it on one section.
        /// </summary>
        public void ToggleUI(bool obj, bool playSound = true)
        {
            _container.style.display = obj ? DisplayStyle.Flex : DisplayStyle.None;

            _toggled = obj;

            if (_toggled || !_mapReady)
                return;

            _container.style.display = DisplayStyle.None;

            _progressionPanel.FetchCurrentSystemProgression();
            _progressionPanel.MoveOnSection();

        }

        /// <summary>
        /// While the map is visible and has been opened, the panel refreshes its progression and
        /// hovered context every frame.
        /// </summary>
        public void Update()
        {
            if (_container.style.display == DisplayStyle.None)
                return;

            if (_hasOpenedOnce)
            {
                _progressionPanel.FetchCurrentSystemProgression();
                _progressionPanel.UpdateHoveredContext();
            }
        }

        /// <summary>
        /// Turns every marker back to Default and starts the progression panel over.
        /// </summary>
        public void FetchCurrentSystemProgression()
        {
            _progressionPanel.opens = false;
            foreach (UIObjective objective in _uiObjectives)
            {
                objective.SetState(UIObjective.MapObjectState.Default);
            }
            InitProgressionPanel(false);
        }

        /// <summary>
        /// Places the history marker at angle 0 with radius (progression index + 1) *
        /// DistanceFromSunMultiplier - 1, so index 2 with a multiplier of 3 gives radius 8. It is a
        /// Mission marker once rangeExtraIndex is at or below the index, otherwise Starting, and it
        /// is added to both marker lists.
        /// </summary>
        public UIObjective CreateProgressionHistoryItem(GameSessionSection section, GameSessionSector sector)
        {
            UIObjective o = CreateSector(sector,
                0,
                  ((section.currentProgressionIndex + 1) * positionConfig.DistanceFromSunMultiplier) - 1,
                positionConfig.rangeExtraIndex <= section.currentProgressionIndex
                ? AstralMapController.SectorType.Mission : AstralMapController.SectorType.Starting);

            _listeners.SubscribeSafe(delegate
            {
                o.HoverChanged += HoverChanged;

                // For each sole station whose marker is not yet scanned, PrimeVote drops by one
                // when it is positive and CoreRelatedIndex is below that marker's PrimeVote;
                // otherwise both values rise by one. Each station's sector needs a marker for this
                // lookup.
                foreach (SpaceStationComponent spaceStationComponent in SolarSystemComponent.ForSoleStation)
                {
                    UIObjective uio = UIObjectives.Find(x => x.Sector == spaceStationComponent.Sector);

                    if (uio.Scanned)
                        continue;

                    if (o.PrimeVote > 0 && o.CoreRelatedIndex < uio.PrimeVote)
                        o.PrimeVote--;
                    else
                    {
                        o.CoreRelatedIndex++;
                        o.PrimeVote++;
                    }
                }
            });

            // Zero start and end width keeps the outgoing path of a history marker from showing.
            if (o._outPath != null)
            {
                o._outPath.startWidth = 0;
                o._outPath.endWidth = 0;
            }

            _uiObjectives.Add(o);
            _currentProgressionHistory.Add(o);

            o.Init();

            return o;
        }

        /// <summary>
        /// angl and radius are stored as position (radius, angl). The loop end area's sector keeps
        /// no id, and the faction comes from the last sole station on this sector (null when that
        /// station has none).
        /// </summary>
        public UIObjective CreateSector(GameSessionSector sector, float angl, float radius, SectorType sectorType = SectorType.Mission)
        {
            UIObjective o = _astralTable.Init(sectorType == SectorType.Mission || sectorType == SectorType.Starting, sector);

            o.title = sector.displayName;

            if(sector != ServiceLocator.Instance.Get<AreaService>().loopEndArea.sector)
                o.id = sector.sectorID;
            
            o.name = sector.name;
            _selector.Add(o);
            
            o.position = new Vector2(radius, angl);

            foreach (SpaceStationComponent step in SolarSystemComponent.ForSoleStation.Where(x => x._soleSectorProperty.Sector && x._soleSectorProperty.Sector == sector))
            {
                o.Faction = step.Faction ? step.Faction : null;
            }
            
            return o;
        }

        public void OnEnable()
        {
        }

        public void OnDisable()
        {
        }

        /// <summary>
        /// An Exit marker whose sector map has not been seen cannot be focused. Every other marker
        /// drops to the bottom render order, while the focused one keeps its own.
        /// </summary>
        public void Focus(UIObjective obj, bool zoomIn)
        {
            if (obj.ObjectiveType == UIObjective.ObjType.Exit && obj.Sector != null && obj.Sector.ad_map != null && !obj.Sector.ad_map.seen)
                return;

            //if this function is used when not in session, dont reset preview focused objs
            if (!_inSector)
                _previewController.TargetFocus(obj);

            foreach (UIObjective objective in _uiObjectives)
            {
                if (objective == obj)
                    continue;

                objective.SetRenderOrder(UIObjective.RenderOrders.Bottom);
            }
        }

        public void Unfocus()
        {
            //if this function is used when not in session, dont reset preview focused objs
            if (_inSector)
                _previewController.TargetUnfocus();
            
            // Every marker goes back to the middle render order, undoing Focus.
            foreach (UIObjective objective in _uiObjectives)
            {
                objective.SetRenderOrder(UIObjective.RenderOrders.Mid);
            }
        }

        /// <summary>
        /// Powered on, the terminal and map show at once and the panel may move; powered off, the
        /// warper is deactivated now and the terminal, map and previews are hidden one frame later
        /// by the local coroutine.
        /// </summary>
        public void PoweredStateChanged(bool state)
        {
            if (state)
            {
                Terminal.gameObject.SetActive(true);
                _container.visible = true;
                _container.AddToClassList("open");
                _container.RemoveFromClassList("inactive");
                _progressionPanel.AllowMovement(true);
                _hasOpenedOnce = true;
            }
            else
            {
                if (_voidJumpSystem && _voidJumpSystem._warper)
                    _voidJumpSystem._warper.Deactivate();
                StartCoroutine(HideTerminalNextFrame());
                IEnumerator HideTerminalNextFrame()
                {
                    yield return null;

                    Terminal.gameObject.SetActive(false);
                    _container.visible = false;
                    _container.RemoveFromClassList("open");
                    _container.AddToClassList("inactive");
                    _progressionPanel.AllowMovement(false);
                    _previewController.Clear();
                    _hasOpenedOnce = false;
                }
            }
        }

        
        /// <summary>
        /// Returns the first marker on the sector, or null when none matches.
        /// </summary>
        public UIObjective GetObjective(GameSessionSector sector)
        {
            return _uiObjectives.Find(s => s.Sector == sector);
        }

        /// <summary>
        /// Any state other than None counts, including Default.
        /// </summary>
        public bool IsObjectiveCompleted(UIObjective obj)
        {
            return obj.State != UIObjective.MapObjectState.None;
        }
    }
}
