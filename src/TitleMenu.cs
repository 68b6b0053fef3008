/*
 * Runs the title screen. It wires the main menu's labels and buttons to the matchmaking panels,
 * pages, shop, settings, a quit confirmation and external links, and it shows the server status,
 * three news slots and an XP bar. OnEnable resolves the main and matchmaking menus, then runs
 * Initialize and OnEnter. OnEnter maps the local player's server progress to a
 * TitleMenuServerStatusInfo state. That object raises its change event only on a real change,
 * which refreshes the status label and dot and, through OnConnectionStateChanged, enables or
 * disables matchmaking and reloads the news.
 */
using System;
using Client.Player.Interactions;
using DG.Tweening;
using Photon.Pun;
using SYSALIN.Game.Player;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.UIElements;

public class TitleMenu : MenuScreen
{
    public UIDocument UIDoc;
    /// <summary>
    /// Set in Awake, so the last title menu to awaken is the one used; TitleNews reads its
    /// Localisation through it.
    /// </summary>
    public static TitleMenu Instance;
    public OnlineNewsListing OnlineNewsListing;
    
    [SerializeField] public string DiscordUrl;
    [SerializeField] public string TwitterUrl;
    [SerializeField] public string InstagramUrl;
    [SerializeField] public string redditUrl;
    [SerializeField] public string tiktokUrl;

    public UILocalizationProvider Localisation;

    [SerializeField] public Camera PlayerRankIconCamera;
    [SerializeField] public TitleMenuServerStatusInfo TitleMenuServerStatusInfo;

    [SerializeField] public DefaultableLocalizedString playNotAvailableTitle;
    [SerializeField] public DefaultableLocalizedString playNotAvailableMessage;
    
    public MainMenu _mainMenu;
    public MatchMakingMenu _matchMakingMenu;
    public RenderTexture _playerRankIconTemp;

    /// <summary>
    /// Holds the icon coroutine so that later entries do not start it again.
    /// </summary>
    public Coroutine _coroutine;

    /// <summary>
    /// Guards the work that runs only on the first OnEnter.
    /// </summary>
    public bool _enabledOnce;

    public TextElement _serverStatusLabel;
    public VisualElement _serverStatusDot;
    
    public TitleNews _titleNews;
    
    public RewardExpBar _expBar;

    public NavigatorVE _mainNav;

    public void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shown by the menu stack: takes the main and matchmaking menus as OnEnter does, since
    /// OnInitialize expects them, sets the menu up once and enters.
    /// </summary>
    public void OnEnable()
    {
        // Initialize needs both menus, so they are resolved before it runs; OnEnter looks them up
        // again anyway.
        _matchMakingMenu ??= MenuScreenManager.GetMenuScreenByNavType(NavType.MatchmakingMain) as MatchMakingMenu;
        _mainMenu ??= MenuScreenManager.GetMenuScreenByNavType(NavType.Mainmenu) as MainMenu;
        Initialize();
        OnEnter();
    }

    /// <summary>
    /// Hidden by the menu stack.
    /// </summary>
    public void OnDisable() => OnExit(true);
    

    public override void OnInitialize()
    {
        // News slots are reloaded whenever the online listing reports an update.
        _titleNews = new TitleNews { _titleMenu = this };
        if (OnlineNewsListing != null)
            OnlineNewsListing.OnUpdated += _titleNews.RefreshNews;
        
        //get label reference in ui
        _mainMenu.Q<Label>("playButton").RegisterCallback<ClickEvent>((a) => { _matchMakingMenu.ToggleHostPanel(); });
        _mainMenu.Q<Label>("joinButton").RegisterCallback<ClickEvent>((a) => { _matchMakingMenu.ToggleJoinPanel(); });
        _mainMenu.Q<Label>("customizeButton").RegisterCallback<ClickEvent>((a) =>
        {
            MainMenu.GoToPage(_mainMenu.CharacterCustomization);
        });
        _mainMenu.Q<Label>("noobShopLabel").RegisterCallback<ClickEvent>(
            (a) => { BundlePreviewScreenController.OpenShop(); });
        _mainMenu.Q<Label>("settingsButton").RegisterCallback<ClickEvent>((a) =>
        {
            _mainMenu.OPEN_SETTINGS(1, 1, false);
        });

        _mainMenu.Q<Button>("ExitButton").RegisterCallback<ClickEvent>((a) =>
        {
            // Plays a sound, then asks for confirmation; cancelling does nothing and confirming
            // calls MainMenu.ExitGame.
            SYSALIN.Utils.SDOSingleton<SYSALIN.Game.Missions.SoundManager>.TryPlaySound("MAIN_MENU_UI_FORWARD_MOVEMENT");
            _mainMenu.ConfirmMenuScreen.OpenConfirmScreen(Localization.GetText("QUIT_CONFIRM_MSG"),
                Localization.GetText("WOULD_YOU_LIKE_TO_QUIT"), () => { }, MainMenu.ExitGame);
        });


        // Placeholder text shown until a connection state is applied.
        _mainMenu.Q<Label>("serverInfoLabel").text = Localization.GetText("connecting_to_game_server");

        #region social

        _mainMenu.Q<Button>("discordButton").RegisterCallback<ClickEvent>((a) =>
        {
            // This button opens the in-menu community page rather than a URL.
            MainMenu.GoToPage(_mainMenu.CommunityPage);
        });

        _mainMenu.Q<Button>("xButton").RegisterCallback<ClickEvent>((a) =>
        {
            // The social buttons pass the serialized URL strings to Application.OpenURL.
            Application.OpenURL(TwitterUrl);
        });

        _mainMenu.Q<Button>("instagramButton").RegisterCallback<ClickEvent>((a) =>
        {
            Application.OpenURL(InstagramUrl);
        });

        _mainMenu.Q<Button>("youtubeButton").RegisterCallback<ClickEvent>((a) =>
        {
            Application.OpenURL(DiscordUrl);
        });

        _mainMenu.Q<Button>("redditButton").RegisterCallback<ClickEvent>((a)=>
        {
            Application.OpenURL(redditUrl);
        });

        _mainMenu.Q<Button>("tiktokButton").RegisterCallback<ClickEvent>((a) =>
        {
            Application.OpenURL(tiktokUrl);
        });

        _serverStatusLabel = _mainMenu.Q<TextElement>("serverInfoLabel");
        _serverStatusDot = _mainMenu.Q<VisualElement>("connection-strength__1");
        // The status info writes to these elements, so they must be assigned before any state
        // change is raised.
        TitleMenuServerStatusInfo._serverStatusLabel = _serverStatusLabel;
        TitleMenuServerStatusInfo._serverStatusDot = _serverStatusDot;
        // Handlers run in the order they were added: the label and dot refresh first, then
        // matchmaking and news react.
        TitleMenuServerStatusInfo.OnConnectionChanged += _ => TitleMenuServerStatusInfo.UpdateServerStatus();
        TitleMenuServerStatusInfo.OnConnectionChanged += OnConnectionStateChanged;

        #endregion

        VisualElement _playerInfoVE = _mainMenu.Q<VisualElement>("playerInfo");
        _expBar = new RewardExpBar();
        _expBar.Setup(_playerInfoVE.Q<ProgressBar>("xpBar"), _playerInfoVE.Q<Label>("currXpLabel"), _playerInfoVE.Q<Label>("currLevelLabel"),
            _playerInfoVE.Q<Label>("nextLevelLabel"), true);

        // Runs last because _expBar must already be set up.
        UpdateXpBar();
    }

    /// <summary>
    /// Fills the bar from the XP at the start of the current level to the XP at the start of the
    /// next. For example, at PlayerLevel 5, levelBefore is 4, so the range is LevelToExperience(4)
    /// to LevelToExperience(5), truncated to int, and the labels read 5 and 6. It is also passed to
    /// PlayFabLogin as its callback.
    /// </summary>
    public void UpdateXpBar()
    {
        _expBar.ResetBar();

        int levelBefore = PlayerManager.LocalSessionInfo.PlayerLevel - 1;
        int currentLevelXp = (int)SYSALIN.Client.PlayerData.ExperienceFunctions.LevelToExperience(levelBefore);
        int nextLevelXp = (int)SYSALIN.Client.PlayerData.ExperienceFunctions.LevelToExperience(levelBefore + 1);

        _expBar.SetInOut(currentLevelXp, nextLevelXp, PlayerManager.LocalSessionInfo.PlayerExp,
            PlayerManager.LocalSessionInfo.PlayerLevel, PlayerManager.LocalSessionInfo.PlayerLevel + 1);
    }

    /// <summary>
    /// CONNECTED enables matchmaking, toggles the join panel if host or join had been navigated to,
    /// enables the start button and reloads news. CONNECTING and DISCONNECTED disable matchmaking
    /// and the start button. UNKNOWN has no case and changes nothing.
    /// </summary>
    public void OnConnectionStateChanged(TitleMenuServerStatusInfo.SERVER_CONNECTION_STATE obj)
    {
        switch (obj)
        {
            case TitleMenuServerStatusInfo.SERVER_CONNECTION_STATE.CONNECTED:
                _matchMakingMenu._root.SetEnabled(true);

                if (MenuScreenManager.TransitionUIController.HasNavigatedTo(NavType.MatchmakingHost) ||
                    MenuScreenManager.TransitionUIController.HasNavigatedTo(NavType.MatchmakingJoin))
                {
                    _matchMakingMenu.ToggleJoinPanel();
                }

                _matchMakingMenu.SetStartButtonFocusable(true);
                _titleNews.RefreshNews();
                break;
            case TitleMenuServerStatusInfo.SERVER_CONNECTION_STATE.CONNECTING:
                _matchMakingMenu._root.SetEnabled(false);

                if (!GameRoot.TutorialManager.IsTutorialActive)
                {
                    // Outside the tutorial, connecting always navigates back one step.
                    NavigationManager.TryNavigateBack();
                }

                _matchMakingMenu.SetStartButtonFocusable(false);
                break;
            case TitleMenuServerStatusInfo.SERVER_CONNECTION_STATE.DISCONNECTED:
                _matchMakingMenu._root.SetEnabled(false);
                // -2 is out of range, so every news slot is cleared and unhooked.
                _titleNews.SetNewsInfo(-2);
                // && binds tighter than ||, so each side reads as not in the tutorial and
                // navigated to that panel.
                if (!GameRoot.TutorialManager.IsTutorialActive && MenuScreenManager.TransitionUIController.HasNavigatedTo(NavType.MatchmakingHost) ||
                    (!GameRoot.TutorialManager.IsTutorialActive && MenuScreenManager.TransitionUIController.HasNavigatedTo(NavType.MatchmakingJoin)))
                {
                    NavigationManager.TryNavigateBack();
                }

                _matchMakingMenu.SetStartButtonFocusable(false);
                break;
        }
    }

    public override void OnEnter()
    {
        _matchMakingMenu = MenuScreenManager.GetMenuScreenByNavType(NavType.MatchmakingMain) as MatchMakingMenu;
        _mainMenu = MenuScreenManager.GetMenuScreenByNavType(NavType.Mainmenu) as MainMenu;

        // ??= starts the icon coroutine only once per stored handle.
        _coroutine ??= StartCoroutine(RenderIconCoroutine());

        PlayFabManager.Instance.PlayFabLogin(UpdateXpBar);

        // The main menu is started as the title's and quests are requested only on the first entry.
        if (!_enabledOnce)
        {
            _enabledOnce = true;
            _mainMenu.StartAsTitleMenu(_matchMakingMenu);
            PlayFabManager.GetQuests(Gameplay.Quests.QuestType.Vengeance);
        }

        // Loading and initializing map to CONNECTING, and complete or incomplete map to CONNECTED.
        // The match states and DISCONNECTED leave the state as it is, and any other value maps to
        // DISCONNECTED. Because SetConnectionState ignores an unchanged state, re-entering in the
        // same state runs no handlers.
        switch (PlayerManager.LocalSessionInfo.ServerProgress.Progress)
        {
            case PlayerServerProcessCore.PLAYER_PROCESS.LOADING_PLAYERFAB:
            case PlayerServerProcessCore.PLAYER_PROCESS.INITIALIZING:
                TitleMenuServerStatusInfo.SetConnectionState(TitleMenuServerStatusInfo.SERVER_CONNECTION_STATE.CONNECTING);
                break;
            case PlayerServerProcessCore.PLAYER_PROCESS.COMPLETE:
            case PlayerServerProcessCore.PLAYER_PROCESS.INCOMPLETE:
                TitleMenuServerStatusInfo.SetConnectionState(TitleMenuServerStatusInfo.SERVER_CONNECTION_STATE.CONNECTED);
                break;
            case PlayerServerProcessCore.PLAYER_PROCESS.WAITING_FOR_MATCH:
            case PlayerServerProcessCore.PLAYER_PROCESS.MATCH_FOUND:
            case PlayerServerProcessCore.PLAYER_PROCESS.IN_MATCH:
            case PlayerServerProcessCore.PLAYER_PROCESS.DISCONNECTED:
                break;
            default:
                TitleMenuServerStatusInfo.SetConnectionState(TitleMenuServerStatusInfo.SERVER_CONNECTION_STATE.DISCONNECTED);
                break;
        }
    }

    public override void OnUpdate()
    {
    }

    public override bool OnExit(bool force = false)
    {
        // Always allows the exit and undoes nothing; OnDisable calls it with force.
        return true;
    }

    public override void RequestExitMenu()
    {
        // Shows the same quit confirmation as the Exit button.
        _mainMenu.ConfirmMenuScreen.OpenConfirmScreen(Localization.GetText("QUIT_CONFIRM_MSG"),
            Localization.GetText("WOULD_YOU_LIKE_TO_QUIT"), () => { }, MainMenu.ExitGame);
    }

    public override void SetVisibility(bool visible)
    {
        NineSlice maskNineSlice = _mainMenu
            .Q<NineSlice>("VisibilityMask");
        
        // The mask image and each listed control fly in or out together under the WelcomeMenu nav
        // type.
        SetVisibilityFlyIn(visible, maskNineSlice.Q<Image>("NineSliceImage"), NavType.WelcomeMenu, true);
        SetVisibilityFlyIn(visible, _mainMenu.Q<Label>("newPlayersPlayButton"), NavType.WelcomeMenu);
        SetVisibilityFlyIn(visible, _mainMenu.Q<Button>("discordButton"), NavType.WelcomeMenu);
        SetVisibilityFlyIn(visible, _mainMenu.Q<Button>("xButton"), NavType.WelcomeMenu);
        SetVisibilityFlyIn(visible, _mainMenu.Q<Button>("redditButton"), NavType.WelcomeMenu);
        SetVisibilityFlyIn(visible, _mainMenu.Q<Button>("youtubeButton"), NavType.WelcomeMenu);
        SetVisibilityFlyIn(visible, _mainMenu.Q<Button>("instagramButton"), NavType.WelcomeMenu);
        SetVisibilityFlyIn(visible, _mainMenu.Q<Button>("tiktokButton"), NavType.WelcomeMenu);
        SetVisibilityFlyIn(visible, _mainMenu.Q<Label>("noobShopLabel"), NavType.WelcomeMenu);
    }

    public void OnDestroy()
    {
        // Only the named handler is removed here; the status-refresh lambda added in OnInitialize
        // is not stored.
        TitleMenuServerStatusInfo.OnConnectionChanged -= OnConnectionStateChanged;
        if (OnlineNewsListing != null && _titleNews != null)
            OnlineNewsListing.OnUpdated -= _titleNews.RefreshNews;
    }

    public void ShowPopupPlayNotAvailablePopup()
    {
        _mainMenu.PopupConfirmationScreen.Open(playNotAvailableTitle, playNotAvailableMessage,
            "GENERIC_OPT_OK");
    }

    public void OnLocaleChanged(Locale obj)
    {
        // Rebuilds the status text so that it uses the new locale.
        TitleMenuServerStatusInfo.UpdateServerStatus();
    }
}

/// <summary>
/// Holds the last server connection state, and on each change raises OnConnectionChanged and can
/// restyle a label and dot.
/// </summary>
[Serializable]
public class TitleMenuServerStatusInfo
{
    /// <summary>
    /// Indexed by the SERVER_CONNECTION_STATE value, so its order must match the enum: UNKNOWN and
    /// CONNECTING show standby, CONNECTED online, DISCONNECTED offline.
    /// </summary>
    public static String[] USS_CLASS_STATUS = new string[]
    {
        "dot-status-standby",
        "dot-status-online",
        "dot-status-standby",
        "dot-status-offline"
    };

    public TextElement _serverStatusLabel;
    public VisualElement _serverStatusDot;
    /// <summary>
    /// The class added last, removed before the next one is added so only one status class is on
    /// the dot.
    /// </summary>
    public String _currentServerStatusDot;
    public SERVER_CONNECTION_STATE LastConnectionState;
    public event Action<SERVER_CONNECTION_STATE> OnConnectionChanged;
    
    public void UpdateServerStatus()
    {
        // Needs the label and dot that TitleMenu.OnInitialize assigns.
        _serverStatusLabel.text = GetLocalizedStatus();
        _serverStatusDot.RemoveFromClassList(_currentServerStatusDot);
        _serverStatusDot.AddToClassList(USS_CLASS_STATUS[(int)LastConnectionState]);
        _currentServerStatusDot = USS_CLASS_STATUS[(int)LastConnectionState];
    }

    public void OnLocaleChanged()
    {
        UpdateServerStatus();
    }

    public String GetLocalizedStatus()
    {
        // The enum name is the entry key in the "Connection_State" table, so CONNECTING looks up
        // "CONNECTING"; renaming a member changes its key.
        String status = LastConnectionState.ToString();
        LocalizedString localizedString = new LocalizedString("Connection_State", status);

        return localizedString.GetLocalizedString();
    }

    public bool SetConnectionState(SERVER_CONNECTION_STATE state)
    {
        // An unchanged state returns false and raises nothing. The field starts at UNKNOWN, so the
        // first call with any other state raises the event.
        if (LastConnectionState == state)
        {
            return false;
        }

        LastConnectionState = state;
        OnConnectionChanged?.Invoke(LastConnectionState);
        return true;
    }

    public bool IsConnected()
    {
        return LastConnectionState == SERVER_CONNECTION_STATE.CONNECTED;
    }

    public bool IsDisconnected()
    {
        return LastConnectionState == SERVER_CONNECTION_STATE.DISCONNECTED;
    }

    /// <summary>
    /// Numeric values index USS_CLASS_STATUS, and names are localization keys.
    /// </summary>
    public enum SERVER_CONNECTION_STATE
    {
        UNKNOWN,
        CONNECTED,
        CONNECTING,
        DISCONNECTED
    }
}
