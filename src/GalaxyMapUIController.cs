/*
 * Runs the galaxy map terminal screen, where a game mode and its mutators are picked before a
 * quest. OnEnable subscribes to the hub quest manager and calls Setup, whose flag releases the
 * Start coroutine. Start then looks up the named elements of the UI document, wires the buttons,
 * hooks terminal toggling and Photon player-count changes, builds the MutatorsSelectionMenu and
 * finally fills the mode list through UpdateAvailableGamemodes. _shownGameModeEntry is the shared
 * state: QuestSelected, UpdateAvailableGamemodes, SelectPreservedSession and GameModeEntry.Show
 * write it, and ActivateShownGamemode marks it active. GameModeEntry.Show reaches back to the
 * controller by a scene search and copies its own labels and icon into the shown panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Client.Ship.Modules.Mediators;
using SYSALIN.Network;
using SYSALIN.Ship.Modules;
using Client.Player.Interactions;
using ExitGames.Client.Photon;
using Gameplay.Hub;
using Gameplay.Quests;
using Opsive.Shared.Utility;
using Photon.Pun;
using Photon.Realtime;
using ResourceAssets;
using UI.AstralMap;
using UI.Core;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.UIElements;
using Random = System.Random;
using Rect = UnityEngine.Rect;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public partial class GalaxyMapUIController : MonoBehaviour 
{
    /// <summary>
    /// UI document of the map; ToggleUI hides or shows its root, and Start queries every named
    /// element from that same root.
    /// </summary>
    public UIDocument Doc;
    
    /// <summary>
    /// Replaced in Start by the terminal of the MasterTerminalModule on this GameObject;
    /// LeaveGalaxyMap calls LeaveTerminal on it.
    /// </summary>
    public TerminalModule TerminalModule;
    
    public const string GAMEMODE_INFO_STYLE = "gamemode-info";

    public VisualTreeAsset QuestProgressionItemPrefab;
    /// <summary>
    /// Instantiated once per mode entry by AddGamemodeEntry, so each rebuild makes fresh element
    /// trees.
    /// </summary>
    public VisualTreeAsset GamemodeEntryPrefab;
    
    public List<ContextInfo> ProgressionPlaceholderInfos;

    public MutatorsSelectionMenu _mutatorsSelectionMenu;
    public MutatorsElementListVE _includedMutatorsList;
    
    public QuestProgressionPanel _questProgressionPanel;
    
    public StateVE _questSelectionPanel;
    public StateVE _gamemodeInfoContainer;
    
    public VisualElement _root;
    public VisualElement _questProgressionPanelRoot;
    public VisualElement _mutatorsMenuRoot;
    public VisualElement _shownIcon;
    public VisualElement _buttonGlow;
    public VisualElement _seedButtonContainer;
    
    public VisualElement _backgroundShadow;
    public VisualElement _banner;
    
    public Button _activateButton;
    public Button _backButton;
    public Button _seedButton;
    
    public Label _shownTypeLabel;
    public Label _shownHeaderLabel;
    public Label _shownBodyLabel;
    public Label _gamemodeChallengeInfoLabel;
    
    public ScrollView _gamemodeScrollView;

    /// <summary>
    /// Holds one entry per mode type, keyed by type. It stays null until Start runs, and
    /// QuestSelected checks for that; UpdateAvailableGamemodes clears and refills it together with
    /// the scroll view.
    /// </summary>
    public Dictionary<GamemodeType, GameModeEntry> _gamemodeEntries;
    
    /// <summary>
    /// Entry whose details fill the shown panel and that the activate button acts on; each rebuild
    /// sets it to the Default entry.
    /// </summary>
    public GalaxyMapUIController.GameModeEntry _shownGameModeEntry;

    /// <summary>
    /// Entry that last got the "active" state; ActivateShownGamemode moves that state from here to
    /// the shown entry.
    /// </summary>
    public GameModeEntry _activatedGameModeEntry;
    
    public TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData> _activateButtonTooltip;
    
    public Label _versionLabel;
    
    public Label _shipNameLabel;
    public Label _shipHealthLabel;
    public Label _resourcesValueLabel;
    
    public Label _jumpStageLabel;

    /// <summary>
    /// True after Setup and false once ActivateShownGamemode has run; while it is false,
    /// LeaveGalaxyMap stops after resetting the mutator list.
    /// </summary>
    public bool _runGlowAnimation;
    /// <summary>
    /// Gate for the Start coroutine, set only by Setup.
    /// </summary>
    public bool _hasRunSetup;

    public Color _glowColor;

    /// <summary>
    /// Subscriptions handed over through Notify in Start live here; it is tied to this GameObject
    /// and enabled or disabled with the component.
    /// </summary>
    public AutoUnsubscribeCollection _listeners;
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnEnable()
    {
        // The hub's quest manager tells the map of each quest picked and of quests becoming
        // available; Setup lets Start build the map.
        _listeners ??= AutoUnsubscribeCollection.Create(gameObject);
        // The collection is made only on the first enable, so re-enabling reuses it along with the
        // subscriptions Start handed it.
        _listeners.Enable();

        // Without a hub quest manager instance the map gets no quest events and only rebuilds on
        // terminal toggles and player counts.
        HubQuestManager hub = HubQuestManager.Instance;
        if (hub != null)
        {
            hub.OnNewQuestSelected += QuestSelected;
            hub.OnAvailableQuestsChanged += AvailableQuestsChanged;
        }

        Setup();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnDisable()
    {
        // Undoes OnEnable so a disabled map stops reacting to quest and listener events.
        _listeners?.Disable();

        HubQuestManager hub = HubQuestManager.Instance;
        if (hub != null)
        {
            hub.OnNewQuestSelected -= QuestSelected;
            hub.OnAvailableQuestsChanged -= AvailableQuestsChanged;
        }
    }
    
    /// <summary>
    /// Run by the Photon room callback from Start whenever the players in the room change; it
    /// rebuilds the mode list and redraws the included mutators.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void PlayerCountUpdated()
    {
        UpdateAvailableGamemodes();
        
        // The list is handed its own current values, so it is redrawn with the selection it
        // already holds.
        _includedMutatorsList.Init(_includedMutatorsList._selectable.Values);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void QuestSelected(QuestAssetRef quest, HubQuestManager.SessionStartType startType, int seed)
    {
        // The quest manager is told first, so the selection takes effect even before Start has
        // built the entries.
        MainSingleton.Instance.QuestManager.SetActiveQuest(quest, startType, seed);

        if (_gamemodeEntries == null)
        {
            return;
        }

        // The entry of the picked quest's mode is the one shown; a preserved session shows the
        // Default entry, as SelectPreservedSession does.
        QuestAsset asset = quest?.Asset;
        // Example: a SurvivorQuestAsset gives Survivor, while a null quest or an asset of neither
        // type gives Default.
        GamemodeType type = asset is LoadoutChallengeQuestAsset ? GamemodeType.LoadoutChallenge
            : asset is SurvivorQuestAsset ? GamemodeType.Survivor
            : GamemodeType.Default;

        // TryGetValue leaves the shown entry unchanged when no entry of that type was built.
        if (_gamemodeEntries.TryGetValue(type, out var entry))
        {
            _shownGameModeEntry = entry;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void ToggleUI(bool enable, bool playSound = true)
    {
        // The map shows while its terminal is worked at; opening it lets the player leave again.
        Doc.rootVisualElement.style.display = enable ? DisplayStyle.Flex : DisplayStyle.None;

        if (enable)
        {
            _backButton?.SetEnabled(true);
        }
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public IEnumerator Start()
    {
        // The glow flag is raised before the wait, so it is already on when the UI is built.
        SetGlowAnimation(true);

        // Holds the rest of Start until Setup has run from OnEnable; everything below depends on
        // it.
        yield return new WaitUntil(() => _hasRunSetup);
        
        // MasterTerminalModule must sit on this same GameObject, or reading its Terminal throws.
        var terminal = GetComponent<MasterTerminalModule>();

        TerminalModule = terminal.Terminal;
        
        _root = Doc.rootVisualElement;
        
        // Makes this controller the data source for bindings declared in the UI tree.
        _root.dataSource = this;
        
        _questProgressionPanel = _root.Q<QuestProgressionPanel>();
        _questProgressionPanelRoot = _root.Q<VisualElement>("QuestProgressionPanel");
        
        _banner = _root.Q<VisualElement>("GalaxyMapUI-Banner");

        _backgroundShadow = _root.Q<VisualElement>("BackgroundShadow");

        // The map starts with no shown entry and an empty type map; UpdateAvailableGamemodes at
        // the end of Start fills both.
        _shownGameModeEntry = null;
        _gamemodeEntries = new();
        
        _backButton = _root.Q<Button>("BackButton");
        _backButton.clicked += () => LeaveGalaxyMap(true);
        
        _questSelectionPanel = _root.Q<StateVE>("GalaxyMap-QuestSelectionPanel");
        
        _shownTypeLabel = _root.Q<Label>("ShownType");
        _shownHeaderLabel = _root.Q<Label>("ShownHeader");
        _shownBodyLabel = _root.Q<Label>("ShownBody");
        _shownIcon = _root.Q<VisualElement>("ShownIcon");
        
        _seedButtonContainer = _root.Q<VisualElement>("SeedButtonContainer");
        
        _seedButton = _root.Q<Button>("SeedButton");
        // The seed button keeps the active quest and start type and only replaces the seed.
        // Random.Next excludes its upper bound, so the seed lies from 0 to 2147483646.
        _seedButton.clicked += () =>
        {
            var r = new Random();
            int x = r.Next(0, Int32.MaxValue);

            var startType = MainSingleton.Instance.QuestManager.StartType;
            var currentQuestAssetRef = MainSingleton.Instance.QuestManager.ActiveQuestAssetRef;
            
            MainSingleton.Instance.QuestManager.ApplyQuestSession(currentQuestAssetRef, startType, seedOverride : x);
        };
        
        _activateButton = _root.Q<Button>("ActivateButton");
        _buttonGlow = _root.Q<VisualElement>("ButtonGlow");

        _gamemodeInfoContainer = _root.Q<StateVE>("GamemodeInfoContainer");
        
        _gamemodeChallengeInfoLabel = _root.Q<Label>("GamemodeInfoLabel");

        _gamemodeScrollView = _root.Q<ScrollView>("GamemodeScrollView");
        
        _activateButtonTooltip = _activateButton.AttachTooltip(new ActivateButtonTooltipVE());
        
        _versionLabel = _root.Q<Label>("VersionLabel");
        
        _shipNameLabel = _root.Q<Label>("ShipNameLabel");
        _shipHealthLabel = _root.Q<Label>("ShipHealthLabel");
        _resourcesValueLabel = _root.Q<Label>("ResourcesValueLabel");

        _jumpStageLabel = _root.Q<Label>("JumpStageLabel");
        
        // A click needs _shownGameModeEntry set, which the UpdateAvailableGamemodes call at the
        // end of Start provides.
        _activateButton.clicked += ActivateShownGamemode;

        // Scene-wide search; with several definitions, the first one found is used.
        var interactable = FindFirstObjectByType<TerminalInteractableDefinition>();
        
        // A scene without a TerminalInteractableDefinition starts with the UI hidden.
        ToggleUI(interactable && interactable.IsActive, false);
        
        // The player-count hook exists only in a Photon multiplayer game.
        if (GameManager.IsPhotonMultiplayerGame)
        {
            _listeners.Notify(PhotonUtility.RegisterRoomCallback<PhotonPlayersInRoomCallback>(_ => PlayerCountUpdated()));
        }
        
        // Handing the subscription to _listeners ties its life to that collection.
        if (interactable)
            _listeners.Notify(interactable.OnTerminalModuleToggle.Subscribe(OnTerminalModuleToggle));
        
        _versionLabel.text = $"Client {Application.version}";
              
        _includedMutatorsList = _root.Q<MutatorsElementListVE>();

        // The menu is a plain object, not a component; its _root must be set before Init, which
        // queries its parts from it.
        _mutatorsSelectionMenu = new MutatorsSelectionMenu();
            
        _mutatorsMenuRoot = _root.Q<VisualElement>("MutatorsMenu");
        _mutatorsSelectionMenu._root = _mutatorsMenuRoot;
        _mutatorsSelectionMenu.Init();

        // Must stay last: it needs the entry map and the scroll view set up above.
        UpdateAvailableGamemodes();
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Setup()
    {
        // Both flags are raised together; only _hasRunSetup releases Start.
        _hasRunSetup = true;
        
        _runGlowAnimation = true;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnTerminalModuleToggle(TerminalModuleMediator mediator, bool active)
    {
        // Opening or closing the terminal shows or hides the map and rebuilds the modes from the
        // quests current at that moment.
        ToggleUI(active);

        UpdateAvailableGamemodes();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void LeaveGalaxyMap(bool state)
    {
        // The included list is redrawn from its own selection on every leave, even when the rest
        // is skipped.
        _includedMutatorsList.Init(_includedMutatorsList._selectable.Values);
        
        if (!_runGlowAnimation) return;
            
        // Stays disabled until ToggleUI opens the map again, so the leave steps below cannot be
        // triggered twice by the button.
        _backButton.SetEnabled(false);
        
        TerminalModule.LeaveTerminal();

        // Mutators and votes are stored into the quest asset before the menu is told the map
        // closed.
        NetworkMainSingleton.Instance.SaveMutatorsAndVotesInQuestAsset();
        
        _mutatorsSelectionMenu.OnGalaxyMapClosed();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void CheckSelectedGamemode(bool switchToActivated = false)
    {
        // With switchToActivated true, every case is skipped. Otherwise each entry's matching
        // Select method runs, and each applies a quest session, so a later call replaces the
        // session of an earlier one.
        foreach (var (_, entry) in _gamemodeEntries)
        {
            switch (entry.GamemodeType)
            {
                case GamemodeType.Default:
                    
                    if (!switchToActivated)
                        SelectEndlessQuest();
                    
                    break;
                
                case GamemodeType.LoadoutChallenge:
                    
                    if (!switchToActivated)
                        SelectLoadoutChallengeQuest();
                    
                    break;
                
                case GamemodeType.Survivor:
                    
                    if (!switchToActivated)
                        SelectSurvivorQuest();

                    break;
                
                case GamemodeType.Preserved:
                    
                    if (!switchToActivated)
                        SelectPreservedSession();

                    break;
                
                default:
                    break;
            }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateAvailableGamemodes()
    {
        // The map and the scroll view are cleared together, so the element list and the type map
        // stay in step.
        _gamemodeEntries.Clear();
        
        _gamemodeScrollView.Clear();
        
        // Entries are added in this fixed order, so the list reads Default, LoadoutChallenge,
        // Survivor; no Preserved entry is made here.
        var endless = AddGamemodeEntry(GamemodeType.Default, AddressableReferenceManager.QuestReferences.Default);
        var challenge = AddGamemodeEntry(GamemodeType.LoadoutChallenge, AddressableReferenceManager.QuestReferences.LoadoutChallengeQuest);
        var survivor = AddGamemodeEntry(GamemodeType.Survivor, AddressableReferenceManager.QuestReferences.SurvivorQuest);

        // Any rebuild resets the shown entry to Default, replacing a choice made by QuestSelected
        // or Show.
        _shownGameModeEntry = endless;
        
        var availableQuests = MainSingleton.Instance.QuestManager.GetAvailableQuests();
        var unownedQuests = MainSingleton.Instance.QuestManager.GetUnownedQuests();
        
        // Available quests come first, then unowned ones; the list is materialized so the indices
        // found below stay valid.
        var allQuests = availableQuests.Concat(unownedQuests).ToList();
        
        var loadoutChallengeRef = -1;
        
        // Finds the index of the first LoadoutChallengeQuestAsset, or keeps -1 when there is none;
        // the next loop does the same for SurvivorQuestAsset.
        for (int i = 0, n = allQuests.Count; i < n; i++)
        {
            var quest = allQuests[i];
            
            if (quest is not LoadoutChallengeQuestAsset) continue;
            
            loadoutChallengeRef = i;

            break;
        }
        
        var survivorRef = -1;
        
        for (int i = 0, n = allQuests.Count; i < n; i++)
        {
            var quest = allQuests[i];
            
            if (quest is not SurvivorQuestAsset) continue;
            
            survivorRef = i;

            break;
        }
        
        switch (challenge)
        {
            // Matches only when the entry's context info is a LoadoutChallengeQuestAssetRef. The
            // position is the scanned index if one was found, else the ref's own index in
            // allQuests.
            case {ContextInfo: LoadoutChallengeQuestAssetRef loadoutChallengeQuest}:
                var arrPos = loadoutChallengeRef == -1
                    ? allQuests.IndexOf(loadoutChallengeQuest)
                    : loadoutChallengeRef;
                
                // Locked means found somewhere but not among the available quests. Example:
                // available [A] and unowned [C], with C the challenge, give index 1 and C not
                // available, so it is locked; with C available it is unlocked; with no challenge
                // anywhere the position is -1 and it stays unlocked.
                challenge.Entry.lockedOverride = !availableQuests.Contains(loadoutChallengeQuest._reference)
                                                 && arrPos != -1;

                break;
        }
        
        switch (survivor)
        {
            case {ContextInfo: SurvivorQuestAssetRef survivorQuest}:
                var arrPos = survivorRef == -1
                    ? allQuests.IndexOf(survivorQuest)
                    :  survivorRef;
                
                // Same rule as for the loadout challenge, applied to the survivor entry.
                survivor.Entry.lockedOverride = !availableQuests.Contains(survivorQuest._reference)
                                                && arrPos != -1;

                break;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public GalaxyMapUIController.GameModeEntry AddGamemodeEntry(GamemodeType type, IResourceAssetContextInfo contextInfo)
    {
        // The element joins the scroll view in call order, so the list order follows the order of
        // AddGamemodeEntry calls.
        var gameModeEntry = new GameModeEntry(GamemodeEntryPrefab.Instantiate(), type, contextInfo, this);

        _gamemodeScrollView.Add(gameModeEntry.Entry);
            
        // The indexer replaces an existing entry of the same type in the map, but only
        // UpdateAvailableGamemodes clears the scroll view.
        _gamemodeEntries[type] = gameModeEntry;

        return gameModeEntry;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateStyles()
    {
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateIncludedMutators(List<MutatorRef> includedMutators)
    {
        _includedMutatorsList.Clear();
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void ActivateShownGamemode()
    {
        // The previous entry loses "active" first; on the first activation there is none, hence
        // the null check.
        _activatedGameModeEntry?.Entry.RemoveState("active");
        
        // Activation ends the glow: the flag is dropped and the inline style on the glow element
        // is cleared, so the stylesheet's values apply again.
        SetGlowAnimation(false);
        
        _buttonGlow.SetInlineStyle(StyleKeyword.Null);
        
        // _shownGameModeEntry must not be null here; each rebuild sets it to the Default entry.
        // While this entry keeps "active", GameModeEntry.Show refuses to switch the shown entry
        // away.
        _shownGameModeEntry.Entry.AddState("active");
        
        _activatedGameModeEntry = _shownGameModeEntry;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SelectEndlessQuest()
    {
        var available = MainSingleton.Instance.QuestManager.GetAvailableQuests();

        // First throws on an empty sequence, so at least one quest must be available; the first
        // one is taken as the endless quest.
        var activeQuest = available.First() as QuestAssetRef;
        
        _mutatorsSelectionMenu.FillMutatorsList();
        
        // Seed 0 is passed here; the seed button can later reapply the same quest with a random
        // seed.
        MainSingleton.Instance.QuestManager.ApplyQuestSession(activeQuest, HubQuestManager.SessionStartType.Endless, 0);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SelectSurvivorQuest()
    {
        var available = MainSingleton.Instance.QuestManager.GetAvailableQuests();
        var obtained = MainSingleton.Instance.QuestManager.GetOwnedQuests();
        
        var concat = available.Concat(obtained);

        // Available quests are searched before owned ones, so an available survivor quest wins;
        // with none in either, the endless quest is chosen instead.
        var activeQuest = concat.FirstOrDefault(ctxInfo => ctxInfo is SurvivorQuestAssetRef) as SurvivorQuestAssetRef;

        if (activeQuest == null)
        {
            SelectEndlessQuest();
            
            return;
        }
        
        _mutatorsSelectionMenu.FillMutatorsList();
        
        MainSingleton.Instance.QuestManager.ApplyQuestSession(activeQuest, HubQuestManager.SessionStartType.Endless, 0);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SelectLoadoutChallengeQuest()
    {
        var obtained = MainSingleton.Instance.QuestManager.GetOwnedQuests();

        // Unlike the survivor search, this looks only at owned quests.
        var activeQuest = obtained.FirstOrDefault(ctxInfo => ctxInfo is LoadoutChallengeQuestAssetRef) as LoadoutChallengeQuestAssetRef;

        if (activeQuest == null)
        {
            SelectEndlessQuest();
            
            return;
        }
        
        _mutatorsSelectionMenu.FillMutatorsList();
        
        MainSingleton.Instance.QuestManager.ApplyQuestSession(activeQuest, HubQuestManager.SessionStartType.Endless, 0);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SelectPreservedSession()
    {
        // A preserved session is shown under the Default entry when one exists.
        if (_gamemodeEntries.TryGetValue(GamemodeType.Default, out var entry))
        {
            _shownGameModeEntry = entry;
        }   
        
        _mutatorsSelectionMenu.FillMutatorsList();
        
        // The saved session is loaded, and its override settings become the quest manager's new
        // session state.
        var preservedSession = PreservedGameSessionProvider.LoadPreservedGameSession();
            
        MainSingleton.Instance.QuestManager.ApplySessionStateFromSessionDef(PreservedGameSessionProvider.LoadSessionOverrideSettings(preservedSession), 0, false);   
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdatePreservedSessionInfo()
    {
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetGlowAnimation(bool state)
    {
        // Only the flag changes; Start, Setup, ActivateShownGamemode and LeaveGalaxyMap read or
        // set it.
        _runGlowAnimation = state;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void StartGlowAnimation()
    {
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void EndGlowAnimation()
    {
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool CheckAnimationEnd()
    {
        return false;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GlowAnimation()
    {
        if (_activateButton == null) 
            return;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AvailableQuestsChanged()
    {
        // Any change to the hub's available quests leads to a full rebuild, which also resets the
        // shown entry to Default.
        UpdateAvailableGamemodes();
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void LockUnlockLoadoutChallenge()
    {
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void LockUnlockSurvivor()
    {
    }

    public partial class GameModeEntry
    {
        /// <summary>
        /// Selectable element from the entry prefab. Its "active" and selected states drive Show,
        /// and its bindingPath picks the label in GetQuestType.
        /// </summary>
        public SelectableVE Entry;

        public VisualElement Icon;
        public VisualElement LockIcon;

        public Label HeaderLabel;
        public Label TypeLabel;

        public GamemodeType GamemodeType;

        public Action OnShown;
        public Action OnActivate;

        /// <summary>
        /// Quest reference behind the entry; ReLocalize and UpdateAvailableGamemodes switch on its
        /// runtime type.
        /// </summary>
        public IResourceAssetContextInfo ContextInfo;
        
        public TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData> LockTooltip;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Show()
        {
            // The controller is found by a scene search; without one, nothing happens.
            var instance = UnityEngine.Object.FindFirstObjectByType<GalaxyMapUIController>();

            if (instance == null)
                return;

            var gamemode = instance._shownGameModeEntry;

            if (gamemode != null)
            {
                // While the shown entry carries "active", clicking entries leaves the shown panel
                // alone.
                if (gamemode.Entry.state.value.Contains("active"))
                    return;
                
                gamemode.Entry.RemoveState(SelectableVE.SelectedState);
            }

            // With H as the localized tag header, this builds " H: tag1, tag2, " and then turns
            // the trailing ", " into a line break and a space. Example: tags A and B give " H: A,
            // B\n ". With no tags, the overwritten pair is ": ", giving " H\n ". With no active
            // quest, the text stays " H: ".
            var text = new StringBuilder();

            text.Append(" ");
            
            var l = Opsive.Shared.Utility.Localization.Get("GAMEMODE_TAG_HEADER");
            
            text.Append(l).Append(": ");
                
            var quest = MainSingleton.Instance.QuestManager.ActiveQuestAssetRef;
                
            if (quest != null)
            {
                foreach (var questTag in quest.Tags)
                {
                    text.Append(questTag).Append(", ");
                }
                    
                text[text.Length - 2] = '\n';
                text[text.Length - 1] = ' ';
            }

            // This entry is marked selected before its values are copied into the controller.
            Entry.AddState(SelectableVE.SelectedState);

            TypeLabel.text = this.GetQuestType();

            instance._gamemodeChallengeInfoLabel.text = text.ToString();
            // The info container is active only for LoadoutChallenge and Survivor.
            instance._gamemodeInfoContainer.SetState(this.GamemodeType is GalaxyMapUIController.GamemodeType.LoadoutChallenge or GalaxyMapUIController.GamemodeType.Survivor ? StateVE.ActiveState : StateVE.NormalState);
            instance._shownGameModeEntry = this;
            instance._shownTypeLabel.text = this.TypeLabel.text;
            instance._shownHeaderLabel.text = this.HeaderLabel.text;
            // The body label gets the type text as well.
            instance._shownBodyLabel.text = this.TypeLabel.text;
            // The shown icon takes the texture behind this entry's icon background.
            instance._shownIcon.SetBackgroundImage(this.Icon.style.backgroundImage.value.texture);

            // The seed button is usable for every mode except Default.
            instance._seedButton.SetEnabled(this.GamemodeType is GalaxyMapUIController.GamemodeType.LoadoutChallenge or GalaxyMapUIController.GamemodeType.Preserved or GalaxyMapUIController.GamemodeType.Survivor);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ReLocalize()
        {
            // A loadout challenge takes its own localized display name; every other context info
            // goes through its localization key.
            switch (this.ContextInfo)
            {
                case LoadoutChallengeQuestAssetRef loadoutChallengeQuest:
                    HeaderLabel.text = loadoutChallengeQuest.DisplayName.GetLocalizedString();

                    break;
                
                default:
                    HeaderLabel.text = Opsive.Shared.Utility.Localization.Get(this.ContextInfo.GetLocalizationKey());
                    
                    break;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetQuestType()
        {
            // The bindingPath string is matched against the mode names; any other value gives
            // "ERROR".
            switch (Entry.bindingPath)
            {
                case "Default":
                    return Opsive.Shared.Utility.Localization.Get("GAMEMODE_DEFAULT_LABEL");
                
                case "LoadoutChallenge":
                    return Opsive.Shared.Utility.Localization.Get("GAMEMODE_LOADOUTCHALLENGE_LABEL");
                
                case "Survivor":
                    return Opsive.Shared.Utility.Localization.Get("GAMEMODE_SURVIVOR_LABEL");
                
                case "Preserved":
                    return Opsive.Shared.Utility.Localization.Get("GAMEMODE_PRESERVED_LABEL");

                default:
                    return "ERROR";
            }
        }
    }

    /// <summary>
    /// Game modes the map knows. UpdateAvailableGamemodes builds entries for the first three only,
    /// while Preserved is handled by CheckSelectedGamemode, Show and GetQuestType.
    /// </summary>
    public enum GamemodeType
    {
        Default,
        LoadoutChallenge,
        Survivor,
        Preserved,
    }
}
