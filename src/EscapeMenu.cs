/*
 * Runs the menu screen for the end-tally state. Entering it starts the private-game check and sets
 * up the keybind panel and experience bar. The first entry also subscribes to game-state changes,
 * so reaching GSEndTallyScreen opens this menu and leaving it exits to the main menu. Each frame,
 * OnUpdate lets the gamepad start button exit, advances the experience bar and re-measures whether
 * the keybind panel has room to be expandable. OnExit refuses while UIManager reports active
 * unless forced, and it returns the keybind panel to its collapsed, hidden form.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;
using SYSALIN.Network;
using PlayFab;
using PlayFab.ClientModels;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.GameLoopStateMachine.GameStates;

public partial class EscapeMenu : MenuScreen
{
    /// <summary>
    /// USS class for the expanded keybind panel; OnExit and ExpandKeybindLayoutContainer swap
    /// between it and "keybind-layouts-container".
    /// </summary>
    public const string EXPANDED_KEYBIND_LAYOUT = "expanded-keybind-layout";
    public static bool ForcePS5Layout = false;
    public static bool ForceXBOXLayout = false;
    public UIDocument UIDoc;
    public VisualTreeAsset LobbyBuddyPrefab;
    public UILocalizationProvider Localisation;

    [SerializeField] public Camera PlayerRankIconCamera;
    
    public MainMenu _mainMenu;
    public LobbyPanel _lobbyPanel;
    public RenderTexture _playerRankIconTemp;
    public Coroutine _coroutine;
    /// <summary>
    /// Set on the first OnEnter, so the subscription and theming there happen once.
    /// </summary>
    public bool _enabledOnce;
    /// <summary>
    /// Records whether the expand click callback is registered, so UpdateKeybindLayoutContainer
    /// acts only when the available space crosses the threshold, not every frame.
    /// </summary>
    public bool _keybindLayoutExpandable;
    public bool _expandedKeybindLayout;
    public VisualElement _rootObject;
    public VisualElement _keybindLayouts;
    public VisualElement _controllerLayout;
    public VisualElement _keyboardLayout;
    public RewardExpBar expBar;
    public Toggle _privateGameToggle;
    /// <summary>
    /// Kept in a field because UnregisterCallback needs the same delegate instance that was
    /// registered.
    /// </summary>
    public EventCallback<ClickEvent> _expandKeybindLayoutCallback;
    public NavigatorVE _navigator;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void OnInitialize()
    {
        m_Thread = "EscapeMenu";
        _navigator = new NavigatorVE(this, root);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public IEnumerator WaitForClientGame()
    {
        // Waits across frames until the player's cloud ID has been set.
        yield return new WaitUntil(() => ThisPlayer.cloudID != null);

        string cloudID = ThisPlayer.cloudID;
        // Only a cloud ID equal to "ID-" plus one of sampleUser's three platform IDs shows the
        // invite form and private-game toggle; any other ID hides both.
        bool canEnterPrivateGame = cloudID == $"ID-{ProfileBorderController.sampleUser.SteamID}" || cloudID == $"ID-{ProfileBorderController.sampleUser.EOSID}" ||
            cloudID == $"ID-{ProfileBorderController.sampleUser.PSNID}";
        
        _lobbyPanel.InviteUserForm.SetActive(canEnterPrivateGame);
        _privateGameToggle.style.display = new StyleEnum<DisplayStyle>(canEnterPrivateGame ? DisplayStyle.Flex : DisplayStyle.None);
        _privateGameToggle.value = ClientDataStore.Instance.RoundData.IsPrivateGame;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void OnEnter()
    {
        _rootObject = root.Q("root");

        Debug.Log("PostGameSummary.OnEnter");
        // Marked as transitioning while the panel is set up, then ONSCREEN once the keybinds,
        // states, navigator and bar are ready.
        _visualState = UIStates.TRANSITION;

        StartCoroutine(WaitForClientGame());

        UpdateKeybindLayoutContainer();
        UpdateStates();

        _navigator?.Open();
        UpdateXpBar();

        _visualState = UIStates.ONSCREEN;

        // Later entries stop here, so the state-change handler below is added once.
        if (_enabledOnce)
            return;

        GameStateMachine.I.OnStateChanged += OnLocalGameStateChanged;

        UIManager.SetTextElementTheme(_rootObject);

        if (_coroutine != null)
            StopCoroutine(_coroutine);

        _enabledOnce = true;

        // On a first entry during postgame the expand callback is made here; otherwise
        // UpdateKeybindLayoutContainer makes it when the layout first becomes expandable.
        if (GameStateMachine.I.CurrentState == GameStateMachine.I.GetState<GSEndTallyScreen>())
            _expandKeybindLayoutCallback = new EventCallback<ClickEvent>(evt => ExpandKeybindLayoutContainer());
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void OnUpdate()
    {
        UnityEngine.InputSystem.Gamepad gamepadState = UnityEngine.InputSystem.Gamepad.current;
        // wasPressedThisFrame is true only on the frame of the press, so holding start triggers
        // one exit.
        if (gamepadState is not null && gamepadState.startButton.wasPressedThisFrame)
            ExitToMainMenu();

        expBar?.UpdateExp();
        RegisterState(UIStates.TRANSITION, 2f, RemoveState);
        // Runs every frame so the keybind panel follows changes in the root's position.
        UpdateKeybindLayoutContainer();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override bool OnExit(bool force = false)
    {
        Debug.Log("PostGameSummary.OnExit");

        // Returning false keeps the menu open; force skips this check.
        if (UIManager.IsActive() && !force)
            return false;

        _rootObject.AddToClassList("visibility-none");
        
        _expandedKeybindLayout = false;
        _keybindLayouts.ClearClassList();
        // Since _expandedKeybindLayout was just set to false, this leaves
        // "keybind-layouts-container" as the panel's only class.
        _keybindLayouts.AddToClassList(_expandedKeybindLayout ? EXPANDED_KEYBIND_LAYOUT : "keybind-layouts-container");
        _keybindLayouts.style.display = new StyleEnum<DisplayStyle>(DisplayStyle.None);

        _visualState = UIStates.OFFSCREEN;
        return true;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void RequestExitMenu()
    {
        Debug.Log("PostGameSummary.RequestExitMenu");
        // Marks the transition before asking the screen controller to close the top screen.
        _visualState = UIStates.TRANSITION;
        MenuScreenController.Instance.CloseTop();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void SetVisibility(bool visible)
    {
        // Only logs; the visible argument is ignored.
        Debug.Log("PostGameSummary.SetVisibility");
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnLocalGameStateChanged(IState oldstate, IState newstate)
    {
        // Entering end tally opens this menu; leaving end tally for any other state exits to the
        // main menu.
        if (newstate is GSEndTallyScreen)
        {
            MenuScreenController.Instance.Open<EscapeMenu>();
            // The panel trigger runs only when a navigator exists and its NoChestReward is false.
            if (_navigator is { NoChestReward: false })
                m_Panels.GetPanels<ScreenAnimationPanel>().Sav.TriggerSecretKey();
        }
        else if (oldstate is GSEndTallyScreen)
            ExitToMainMenu(false);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateKeybindLayoutContainer()
    {
        const int keybindLayoutHeight = 214;
        // The space is the screen centre minus the root's top. With Screen.height 1080 the centre
        // is 540: a root at y 300 leaves 240 ≥ 214 and becomes expandable, while y 350 leaves 190
        // < 214 and collapses.
        float centerOfScreen = Screen.height * 0.5f;

        // Each branch requires the opposite flag state, so this method does not register the
        // callback twice in a row.
        if (!_keybindLayoutExpandable && centerOfScreen - _rootObject.worldBound.y >= keybindLayoutHeight)
        {
            _expandKeybindLayoutCallback ??= new EventCallback<ClickEvent>(evt => ExpandKeybindLayoutContainer());
            SetLayoutBasedOnPlatform();
            _keybindLayouts.AddToClassList("expandable-keybind-layout");
            _keybindLayouts.RegisterCallback(_expandKeybindLayoutCallback);
            _keybindLayoutExpandable = true;
            _keybindLayouts.style.display = new StyleEnum<DisplayStyle>(DisplayStyle.Flex);
        }
        else if (_keybindLayoutExpandable && centerOfScreen - _rootObject.worldBound.y < keybindLayoutHeight)
        {
            // Collapsing removes the class and the callback but leaves the panel's display setting
            // as it was.
            _keybindLayouts.RemoveFromClassList("expandable-keybind-layout");
            _keybindLayouts.UnregisterCallback(_expandKeybindLayoutCallback);
            _keybindLayoutExpandable = false;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetLayoutBasedOnPlatform()
    {
        // XBOX and Steam controllers share the Xbox image, and any style not listed falls back to
        // the generic one.
        switch (InputBindings.GetControllerStyle())
        {
            case ControllerStyle.PS:
                _controllerLayout.style.backgroundImage = new StyleBackground(_controllerPs4);
                break;
            case ControllerStyle.XBOX or ControllerStyle.Steam:
                _controllerLayout.style.backgroundImage = new StyleBackground(_controllerXbox);
                break;
            case ControllerStyle.PS5:
                _controllerLayout.style.backgroundImage = new StyleBackground(_controllerPs5);
                break;
            default:
                _controllerLayout.style.backgroundImage = new StyleBackground(_controllerGeneric);
                break;
        }

        // On PC the keyboard layout's first child swaps to the keyboard class, so the layout needs
        // at least one child there. Other platforms hide the keyboard layout.
        if (PlatformServices.GetPlatformType() == PlatformType.PC)
        {
            _keyboardLayout[0].RemoveFromClassList(_expandedKeybindLayout ? EXPANDED_KEYBIND_LAYOUT : "keybind-layouts-container");
            _keyboardLayout[0].AddToClassList("keyboard-keybind-layout");
            _keyboardLayout.style.display = new StyleEnum<DisplayStyle>(DisplayStyle.Flex);
        }
        else
        {
            _keyboardLayout.style.display = new StyleEnum<DisplayStyle>(DisplayStyle.None);
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void ExpandKeybindLayoutContainer()
    {
        LogControllerStyles.LogStyle();
        
        _expandedKeybindLayout = true;
        // ClearClassList also drops "expandable-keybind-layout", leaving the expanded class as the
        // only one.
        _keybindLayouts.ClearClassList();
        _keybindLayouts.AddToClassList(_expandedKeybindLayout ? EXPANDED_KEYBIND_LAYOUT : "keybind-layouts-container");
        _keybindLayouts.style.display = new StyleEnum<DisplayStyle>(DisplayStyle.None);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateXpBar()
    {
        // The first call builds the bar from root, and later calls re-enter the existing bar.
        if (expBar == null)
            expBar = new RewardExpBar(root);
        else
            expBar.OnEnter();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnDestroy()
    {
        // Uses the navigator that OnInitialize created.
        _navigator.Close();
    }

}
