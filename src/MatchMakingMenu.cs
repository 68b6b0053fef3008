/*
 * Drives the main menu's host and join matchmaking panels. Setup pulls elements out of a given
 * root, wraps the join panel, and moves that panel's room-name field and private toggle into the
 * host panel. Init then wires the click handlers, so Setup must run first; OnInitialize runs both
 * when this object has its own UIDocument and no root yet. Both crossplay toggles mirror the
 * single EnableCrossPlay value, which is forced off during the tutorial. Showing and hiding panels
 * goes through NavigationManager, and LaunchHub connects if needed, makes a host room and loads
 * the hub map.
 */
using System;
using System.Threading.Tasks;
using DG.Tweening;
using FMODUnity;
using Photon.Pun;
using Unity.Mathematics;
using Unity.Services.Vivox;
using Steamworks;
using TMPro;
using UI.Core;
using UI.Matchmaking;
using UI.Settings;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UIElements;
using Sirenix.OdinInspector;

public partial class MatchMakingMenu : MenuScreen
{
    /// <summary>
    /// Kept as the inverse of the private-game toggle: Setup writes the toggle from it, and
    /// OnPrivateToggled writes it back.
    /// </summary>
    public bool HostPublicGame;
    /// <summary>
    /// Written by OnEnter from the cross-platform player setting, by either crossplay toggle, and
    /// set to false by solo play.
    /// </summary>
    public bool EnableCrossPlay;
    
    public VisualTreeAsset EntryPrefab;
    public VisualTreeAsset BlockedPlayerPrefab;

    [SerializeField] public LocalizedStringTable localizationData;
    
    public MatchMakingJoinPanel _matchMakingJoinPanel;
    
    public VisualElement _root;
    public VisualElement _hostPanel;
    public VisualElement _joinPanel;
    
    public Button _hostButton;
    public Button _startButton;
    public Button _joinPanelBackButton;

    public Toggle _privateGameToggle;
    public Toggle _crossplayToggleMain;
    public Toggle _crossplayToggleJoin;
    public TextField _roomNameField;
    public NavigatorVE _joinRoomNav;

    public Label _playerLimitLabel;
    public SliderIntSettingEntryVE _playerLimitVE;
    
    /// <summary>
    /// Records whether the keyboard handlers are attached, so ToggleVirtualKeyboardSubscription
    /// attaches or detaches them at most once.
    /// </summary>
    public bool listeningToVirtualKeyboard;
    
    public TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData> _crossplayDisabledTooltipMain;
    public TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData> _crossplayDisabledTooltipJoin;

    public void Setup(VisualElement mainMenuRoot)
    {
        _root = mainMenuRoot;

        _hostPanel = mainMenuRoot.Q<VisualElement>(name: "host-panel-container");
        EpicTitleSpl.RefreshIniData();

        // containerVE is the element that SetVisibility enters and exits for navigation, so the
        // host panel acts as this menu's navigation container.
        containerVE = _hostPanel;

        _hostPanel.Q<Label>(name: Constants.Class.CONTEXT_INFO_HEADER_LABEL).text =
            "HUD_NOT_SIGNED_INTO_EPIC_ONLINE_SERVICES";
        _hostPanel.Q<Label>(name: Constants.Class.CONTEXT_INFO_TOOLTIP_LABEL).text =
            "TOOLTIP_NOT_SIGNED_INTO_EPIC_ONLINE_SERVICES";

        _matchMakingJoinPanel = new MatchMakingJoinPanel(mainMenuRoot.Q<VisualElement>(name: "join-panel-container"));
        _matchMakingJoinPanel.entryPrefab = EntryPrefab;
        _matchMakingJoinPanel.BlockedPlayersWindow = new MatchmakingBlockedPlayersWindow(_matchMakingJoinPanel.joinPanel) { _entryPrefab = BlockedPlayerPrefab };

        // Uses the navigator found inside the join panel rather than querying the main root.
        _joinRoomNav = _matchMakingJoinPanel.joinPanel.Q<NavigatorVE>(Constants.Class.JOIN_ROOM_NAV);


        _hostButton = mainMenuRoot.Q<Button>(name: "create-game-button");
        _startButton = mainMenuRoot.Q<Button>(name: "start-game-button");
        _joinPanelBackButton = _matchMakingJoinPanel.backButton;

        _privateGameToggle = _matchMakingJoinPanel.privateGameToggle;
        _privateGameToggle.RegisterValueChangedCallback(OnPrivateToggled);
        // Written without notify so OnPrivateToggled does not run here; for example, a
        // HostPublicGame of true leaves the toggle unchecked.
        _privateGameToggle.SetValueWithoutNotify(!HostPublicGame);
        _crossplayToggleMain = _hostPanel.Q<Toggle>(name: "crossplay-enable-toggle");
        _crossplayToggleMain.RegisterValueChangedCallback(OnCrossplayToggled);

        _crossplayToggleJoin = _matchMakingJoinPanel.crossplayEnableToggle;
        _crossplayToggleJoin.RegisterValueChangedCallback(OnCrossplayToggled);

        _roomNameField = _matchMakingJoinPanel.lobbyNameTextField;
        // The name and private controls are the host's choices: they sit in the host panel, shown
        // with it.
        _hostPanel.Add(_roomNameField);
        _hostPanel.Add(_privateGameToggle);

        _playerLimitLabel = _hostPanel.Q<Label>(name: "player-limit-label");
        // Takes the first SliderIntSettingEntryVE in the host panel; OnDestroy unregisters this
        // same handler.
        _playerLimitVE = _hostPanel.Q<SliderIntSettingEntryVE>();
        _playerLimitVE.RegisterCallback<ChangeEvent<int>>(OnPlayerLimitChangeEvent);

        _crossplayDisabledTooltipMain = _crossplayToggleMain.GetTooltipManipulator();
        _crossplayDisabledTooltipJoin = _crossplayToggleJoin.GetTooltipManipulator();
        
        // Runs last because it needs both crossplay toggles assigned.
        CheckSystemCrossplayEnabled();
    }

    public void Init()
    {
        // Assigning value with notify fires OnCrossplayToggled, which in the tutorial also resets
        // the target and mirrors EnableCrossPlay onto both toggles.
        if (GameRoot.TutorialManager.IsTutorialActive)
        {
            _crossplayToggleMain.SetEnabled(false);
            _crossplayToggleMain.value = false;
            
            _crossplayToggleJoin.SetEnabled(false);
            _crossplayToggleJoin.value = false;
        }

        // These lambdas are not stored, so nothing here unregisters them.
        _root.Q<Button>(name: "solo-play-button")
            .RegisterCallback<ClickEvent>(_ => OnSoloPlayButtonPressed());
        _startButton.RegisterCallback<ClickEvent>(_ => OnStartGameButtonPressed());
        _joinPanelBackButton.RegisterCallback<ClickEvent>(_ => ToggleJoinPanel());
        _matchMakingJoinPanel.Init();
    }

    /// <summary>
    /// Ticks the join panel; tutorial main-menu handling only runs while UI has focus.
    /// </summary>
    public void Update()
    {
        _matchMakingJoinPanel.OnUpdate();
        // The join panel is ticked every frame, even without UI focus.
        if (!FocusManager.IsUIFocused)
        {
            return;
        }
        
        if (GameRoot.TutorialManager.IsTutorialActive)
        {
            GameRoot.TutorialManager.HandleMainMenu();
        }
    }

    //if we're actively in the service or pre-game lobby, set the start button to focusable
    public void SetStartButtonFocusable(bool connected)
    {
        // Focus, hit-testing and enabled state all follow connected together, so a disconnected
        // start button can neither be focused, nor clicked, nor reached by navigation.
        _startButton.focusable = connected;
        
        if (connected)
        {
            _startButton.pickingMode = PickingMode.Position;
        }
        else
        {
            _startButton.pickingMode = PickingMode.Ignore;
        }
        
        _startButton.SetEnabled(connected);
    }
    
    public void ToggleHostPanel()
    {
        // The task is discarded so UI callbacks can call this without awaiting.
        _ = ToggleHostPanelTask();
    }

    public async Task ToggleHostPanelTask()
    {
        // Visibility decides the direction, and force is passed only when hiding.
        bool shouldShow = !_hostPanel.IsVisible();
        bool result = await NavigationManager.NavigateTask(NavType.MatchmakingHost, shouldShow, force: !shouldShow);
        Debug.Log($"Host panel toggle: {result}"); 
        
        if (!GameRoot.TutorialManager.IsTutorialActive && shouldShow)
        {
            _hostButton.Focus();
        }
    }

    public void ToggleJoinPanel()
    {
        _ = ToggleJoinPanelTask();
    }

    public async Task ToggleJoinPanelTask()
    {
        bool shouldShow = !_matchMakingJoinPanel.joinPanel.IsVisible();
        bool result = await NavigationManager.NavigateTask(NavType.MatchmakingJoin, shouldShow, force: !shouldShow);
        Debug.Log($"Join panel toggle: {result}");
        
        if (!GameRoot.TutorialManager.IsTutorialActive && shouldShow)
        {
            _joinPanelBackButton.Focus();
        }
    }

    public void ToggleInMenuStack()
    {
        MenuScreenManager.ToggleMenuScreenInStack(this);
    }

    /// <summary>
    /// Opens the real keyboard, attaches the keyboard handlers and opens the virtual keyboard with
    /// the field's current text. It passes the last public room names found as dropdown items, each
    /// using the name as both label and value. The pooled list is returned when the method exits,
    /// after the keyboard call has been made.
    /// </summary>
    public void OnLobbyNameFocused(FocusInEvent evt)
    {
        VirtualKeyboardManager.ToggleRealKeyboard(true);
        ToggleVirtualKeyboardSubscription(true);

        using var pooledList =
            Util.GetPooled<ValueDropdownItem<string>>();
        // With a null or empty name list, the dropdown list passed is empty.
        if (LobbyManager.LastFoundPublicRoomNames != null && LobbyManager.LastFoundPublicRoomNames.Length != 0)
        {
            foreach (string lobbyName in LobbyManager.LastFoundPublicRoomNames)
            {
                pooledList.value.Add(
                    new ValueDropdownItem<string>(lobbyName, lobbyName));
            }
        }
        
        VirtualKeyboardManager.ToggleVirtualKeyboard(
            true,
            _roomNameField.value, 
            "",
            VirtualKeyboardText.TextType.LobbyName,
            lobbyNames: pooledList.value);
    }

    /// <summary>
    /// Closes the real keyboard and detaches the handlers; the virtual keyboard is left as it is.
    /// </summary>
    public void OnLobbyNameUnfocused(FocusOutEvent evt)
    {
        VirtualKeyboardManager.ToggleRealKeyboard(false);
        ToggleVirtualKeyboardSubscription(false);
    }

    public void OnPlayerLimitChanged(int limit)
    {
        _playerLimitLabel.text = limit.ToString();
    }

    public void SetRoomNameFieldText(string text)
    {
        _roomNameField.value = text;
    }

    public void OnPrivateToggled(ChangeEvent<bool> evt)
    {
        HostPublicGame = !evt.newValue;
    }
    
    /// <summary>
    /// Outside the tutorial, checking either toggle sets EnableCrossPlay to true and then both
    /// toggles show true. In the tutorial, the clicked toggle is set back to false and
    /// EnableCrossPlay keeps its old value.
    /// </summary>
    public void OnCrossplayToggled(ChangeEvent<bool> evt)
    {
        if (!GameRoot.TutorialManager.IsTutorialActive)
        {
            EnableCrossPlay = evt.newValue;
        }
        else
        {
            ((Toggle)evt.target).SetValueWithoutNotify(false);
        }
        
        // Written without notify, so mirroring onto the other toggle does not fire this handler
        // again.
        _crossplayToggleMain.SetValueWithoutNotify(EnableCrossPlay);
        _crossplayToggleJoin.SetValueWithoutNotify(EnableCrossPlay);
    }

    /// <summary>
    /// Acts only when the setting is an ActualToggleSetting; the system value both enables the
    /// toggles and sets them, so an off setting leaves them disabled and unchecked. The null checks
    /// let this run before Setup has assigned the toggles.
    /// </summary>
    public void CheckSystemCrossplayEnabled()
    {
        if (PlayerSettingsManager.GetSettingFromKey(Constants.Song.SETTING_KEY_ALLOW_CROSS_PLATFORM) is ActualToggleSetting actualToggleSetting)
        {
            bool enabled = (bool)actualToggleSetting.GetCurrentSettingValue();

            if (_crossplayToggleMain != null)
            {
                _crossplayToggleMain.SetEnabled(enabled);
                _crossplayToggleMain.SetValueWithoutNotify(enabled);
            }

            if (_crossplayToggleJoin != null)
            {
                _crossplayToggleJoin.SetEnabled(enabled);
                _crossplayToggleJoin.SetValueWithoutNotify(enabled);
            }
        }
    }

    public void OnApplicationFocusChanged(bool focused)
    {
        // The pattern applies to currentState only: both keyboards close when focus is lost while
        // the menu is Visible or Transitioning.
        if (!focused && currentState is MenuState.Visible or MenuState.Transitioning)
        {
            VirtualKeyboardManager.ToggleVirtualKeyboard(false);
            VirtualKeyboardManager.ToggleRealKeyboard(false);
        }
    }
    
    public void OnStartGameButtonPressed()
    {
        _ = OnStartGameButtonPressedTask();
    }
    
    /// <summary>
    /// There is no await, so this runs synchronously: the tutorial hook first, then the transition.
    /// </summary>
    public async Task OnStartGameButtonPressedTask()
    {
        if (GameRoot.TutorialManager.IsTutorialActive)
        {
            GameRoot.TutorialManager.HandleHostGameButton();
        }
        
        MenuScreenManager.TransitionToStageLoad();
    }

    public void OnSoloPlayButtonPressed()
    {
        // Solo play forces crossplay off and loads without registering for the ready check.
        EnableCrossPlay = false;
        
        MenuScreenManager.TransitionToStageLoad(registerForReadyCheck: false);
    }

    /// <summary>
    /// Must be called on the Unity main thread, since
    /// TaskScheduler.FromCurrentSynchronizationContext needs a current context. It pauses the game
    /// if it is not already paused and raises the hub match-start event. If the network is not
    /// fully connected, it shows the loading screen and starts a connection. The continuation
    /// checks the connection again and stops with an error if it failed.
    /// </summary>
    public static void LaunchHub()
    {
        if (!GameStateManager.GameState.Paused)
        {
            GlobalPauseEvent.Trigger(GlobalPauseEvent.PauseReasons.LobbyLoadFromPause);
        }
        
        MatchStart matchStartParams = new MatchStart
        {
            matchStartReason =  MatchStart.MatchStartReason.StartHubLevel
        };
        
        GlobalMatchStartEvent.Trigger(matchStartParams);

        // When already connected this task is complete, so the continuation is simply queued on
        // the context.
        Task connectTask = Task.CompletedTask;
        
        if (!GameRoot.NetworkManager.IsFullyConnected())
        {
            LoadingScreenManager.ToggleLoadingScreen(true, LoadingScreenManager.LoadingType.MainMenu);
            
            connectTask = GameRoot.NetworkManager.ConnectCurrentNetworkClient();
        }

        connectTask.ContinueWith(_ =>
        {
            if (!GameRoot.NetworkManager.IsFullyConnected())
            {
                Debug.LogError("Failed to connect to server.");
                return;
            }

            // Creates a host room through the registered host menu only when not already in a
            // room.
            if (!PhotonNetwork.InRoom && MenuScreenManager.GetMenuScreenByNavType(NavType.MatchmakingHost) is MatchMakingMenu host)
            {
                host.CreateHostRoom();
            }

            ScrollingTextState.ClearAll();
            // The level change is reported only after the hub map task finishes, on the same
            // context.
            GameRoot.NetworkManager.LoadHubMap(false, false, true)
                .ContinueWith(__ => GlobalEventAPIManager.ReportLevelChange(), TaskScheduler.FromCurrentSynchronizationContext());
        }, TaskScheduler.FromCurrentSynchronizationContext());
    }

    public void ToggleVirtualKeyboardSubscription(bool listen)
    {
        // Both events go to the same handler, so pressing Enter or Hide each copies the keyboard
        // text into the room field.
        if (listeningToVirtualKeyboard && !listen)
        {
            VirtualKeyboardManager.OnEnterPressed -= OnVirtualKeyboardTextInputted;
            VirtualKeyboardManager.OnHidePressed -= OnVirtualKeyboardTextInputted;
            listeningToVirtualKeyboard = false;
        }
        else if (!listeningToVirtualKeyboard && listen)
        {
            VirtualKeyboardManager.OnEnterPressed += OnVirtualKeyboardTextInputted;
            VirtualKeyboardManager.OnHidePressed += OnVirtualKeyboardTextInputted;
            listeningToVirtualKeyboard = true;
        }
    }
    
    public void OnVirtualKeyboardTextInputted(string keyboardInput)
    {
        _roomNameField.value = keyboardInput;
    }

    public void OnDestroy()
    {
        _playerLimitVE.UnregisterCallback<ChangeEvent<int>>(OnPlayerLimitChangeEvent);
    }

    public void OnTitleMenuEnter()
    {
        
    }

    public void OnTitleMenuExit()
    {
        VirtualKeyboardManager.ToggleVirtualKeyboard(false);
        VirtualKeyboardManager.ToggleRealKeyboard(false);
    }

    /// <summary>
    /// Takes the host and join panels from the menu document on this object, unless it was set up
    /// on another root already.
    /// </summary>
    public override void OnInitialize()
    {
        UIDocument document = GetComponent<UIDocument>();
        // A root that is already set means Setup ran from another root, so Setup and Init are not
        // run a second time.
        if (_root != null || document == null)
            return;

        Setup(document.rootVisualElement);
        Init();
    }

    public override void OnEnter()
    {
        // Each entry reloads crossplay from the player setting, replacing any earlier toggle
        // choice; the toggles themselves are not updated here.
        EnableCrossPlay = PlayerSettingsManager.GetSettingValueFromKey<bool>(Constants.Song.SETTING_KEY_ALLOW_CROSS_PLATFORM);
    }
    
    public override void OnUpdate()
    {
    }

    public override bool OnExit(bool force = false)
    {
        // Clears the flag and detaches without checking it; removing a handler that is not
        // attached leaves a C# event unchanged.
        listeningToVirtualKeyboard = false;
        VirtualKeyboardManager.OnEnterPressed -= OnVirtualKeyboardTextInputted;
        VirtualKeyboardManager.OnHidePressed -= OnVirtualKeyboardTextInputted;
        
        return true;
    }

    public override void SetVisibility(bool visible)
    {
        SetVisibility(visible, false);
    }

    public void SetVisibility(bool visible, bool enableNavInMenu)
    {
        // A fresh wrapper is built on each call to show or hide the host panel.
        DisplayOrHideVisualElement setHostPanelVisibility = new DisplayOrHideVisualElement(_hostPanel);
        setHostPanelVisibility.SetVisibility(visible);
        
        // Navigation is entered only when both visible and enableNavInMenu are true; every other
        // case exits it, including showing without nav.
        if (enableNavInMenu && visible)
        {
            containerVE.NavOnEnter(false, true);
        }
        else
        {
            containerVE.NavOnExit();
        }
    }

    public override void RequestExitMenu()
    {
        ToggleInMenuStack();
    }
}
