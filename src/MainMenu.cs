/*
 * Controls one menu panel that acts either as the title menu or as the in-game escape menu.
 * StartAsTitleMenu or StartAsEscapeMenu picks the role and hooks room or game-state events. Start
 * then registers the button handlers for that role, so the role has to be chosen before Start.
 * SetAsEscapeMenu swaps which buttons are visible, and it is driven by game-state changes,
 * clone-tube entry and exit, and calls from ShowNow. The force-respawn button is limited by a flag
 * and a scheduled re-enable.
 */
using System;
using SYSALIN.Game;
using SYSALIN.GameLoopStateMachine;
using Photon.Pun;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;

using SYSALIN.Game.Player;
using SYSALIN.Network;
using SYSALIN.Ship;
using SYSALIN.Ship.Hull;
using SYSALIN.UI;
using DG.Tweening;
using Opsive.Shared.Game;
using UI.Core;
using UI.MainHUD;
using UnityEngine.UI;
using Button = UnityEngine.UIElements.Button;
using Toggle = UnityEngine.UIElements.Toggle;
using System.Runtime.CompilerServices;
using static OS;
using Client;

public partial class MainMenu : IDisposable
{
    #region Variables

    /// <summary>
    /// Set as the inverse of the private-game toggle.
    /// </summary>
    public bool HostPublicGame = false;

    public VisualElement _mainmenuRoot;
    public UILocalizationProvider _localisation;

    public Button _quitButton;
    public Button _settingsButton;
    public Button _hostGameButton;
    public Button _joinGameButton;
    public Button _soloPlayButton;
    public Button _tutorialButton;
    public Button _resumeButton;
    public Button _invitePlayersButton;
    public Button _mainMenuButton;
    public Button _logbookButton;
    public Button _forceRespawnButton;
    public Toggle _privateGameToggle;
    public MatchMakingMenu _matchMakingMenu;
    public VisualElement _playerRankIcon;

    public Texture2D _playerRankIconTexture;
    
    /// <summary>
    /// Decides which handlers Start registers. Only StartAsEscapeMenu sets it to true.
    /// </summary>
    public bool _isEscapeMenu = false;
    public bool _hasStartCompleted = false;

    public bool _isConnectedToPhoton = false;
    #endregion

    #region Initialization
    /// <summary>
    /// Unsubscribes both events and drops the matchmaking reference, but keeps the element
    /// references.
    /// </summary>
    public void Shutdown()
    {
        GameLoopState.OnLocalGameStateChanged -= OnLocalGameStateChanged;
        PNetwork.OnCreatedOrJoinedRoom -= OnCreatedOrJoinedRoom;
        _matchMakingMenu = default;
    }

    public void Update()
    {
    }

    /// <summary>
    /// When disconnected, it reuses the game-state handler with GameLoopState.Game as the new state
    /// and no old state. When connected, a pending respawn cooldown is cancelled and the button is
    /// re-enabled at once.
    /// </summary>
    public void SetPhotonConnectionStatus(bool connected)
    {
        _isConnectedToPhoton = connected;

        if(connected == false)
        {
            //Force back to single player.
            OnLocalGameStateChanged(default, GameLoopState.Game);
        }
        else
        {
            if(respawnReenableHandle != null)
            {
                RepeatEventScheduler.Instance.Remove(respawnReenableHandle);
                _forceRespawnButton.SetEnabled(true);
                respawnOnCooldown = false;
            }
        }
    }

    /// <summary>
    /// Passing true shows the private toggle and the main menu, resume, invite and respawn buttons,
    /// and hides settings, logbook, host, join and solo. False reverses that. The quit and tutorial
    /// buttons are left alone. Afterwards, invite is enabled only while a room exists.
    /// </summary>
    public void SetAsEscapeMenu(bool enabled)
    {
        _settingsButton.SetVisible(!enabled);
        _logbookButton.SetVisible(!enabled);

        _privateGameToggle.SetVisible(enabled);

        _mainMenuButton.SetVisible(enabled);
        _resumeButton.SetVisible(enabled);
        _invitePlayersButton.SetVisible(enabled);

        _forceRespawnButton.SetVisible(enabled);

        _hostGameButton.SetVisible(!enabled);
        _joinGameButton.SetVisible(!enabled);
        _soloPlayButton.SetVisible(!enabled);

        UpdateInvitePlayersButton(PNetwork.CurrentRoom);
    }

    public bool localPlayerInCloneTube = false;
    public void OnLocalPlayerEnteredClonetube(Player localPlayer)
    {
        // The flag is assigned inside the argument, so it always matches the layout just applied.
        SetAsEscapeMenu(localPlayerInCloneTube = true);
    }

    public void OnLocalPlayerExitedClonetube(Player localPlayer)
    {
        SetAsEscapeMenu(localPlayerInCloneTube = false);
    }

    public void StartAsTitleMenu(MatchMakingMenu matchMakingMenu)
    {
        _matchMakingMenu = matchMakingMenu;
        // Joining or creating a room then hides this menu.
        PNetwork.OnCreatedOrJoinedRoom += OnCreatedOrJoinedRoom;

        SetVisible();
    }

    public void StartAsEscapeMenu()
    {
        _isEscapeMenu = true;
        GameLoopState.OnLocalGameStateChanged += OnLocalGameStateChanged;

        SetVisible();
    }

    /// <summary>
    /// Handlers depend on the role. In the escape menu, the quit button returns to the ship or
    /// title screen. In the title menu, host and join go to the matchmaking menu, which therefore
    /// must already be set.
    /// </summary>
    public void Start()
    {
        _settingsButton.MyRegisterCallback<ClickEvent>((_) => OnSettingsButtonClicked());
        _logbookButton.MyRegisterCallback<ClickEvent>((_) => OnLogbookButtonClicked());
        _privateGameToggle.RegisterValueChangedCallback(OnPrivateToggled);

        if (_isEscapeMenu == true)
        {
            _mainmenuRoot.ClearClassList();
            _mainmenuRoot.AddToClassList("escape-menu-container");

            _quitButton.MyRegisterCallback<ClickEvent>((_) => OnMainMenuPressed());
            _resumeButton.MyRegisterCallback<ClickEvent>((_) => OnResumePressed());
            _invitePlayersButton.MyRegisterCallback<ClickEvent>((_) => OnInvitePressed());

            _forceRespawnButton.MyRegisterCallback<ClickEvent>((_) => ForceRespawn());

            respawnOnCooldown = false;
        }
        else
        {
            _mainmenuRoot.RemoveFromClassList("escape-menu-container");

            _quitButton.MyRegisterCallback<ClickEvent>((_) => OnQuitGameButtonClicked());
            _hostGameButton.MyRegisterCallback<ClickEvent>(_matchMakingMenu.OnCreateGameStartButtonClicked);


            _joinGameButton.MyRegisterCallback<ClickEvent>(_matchMakingMenu.OnShipListStartButtonClicked);
            _soloPlayButton.MyRegisterCallback<ClickEvent>((_) => Game.Instance.BeginSingleplayerMode());
            // The tutorial button launches the tutorial.
            _tutorialButton.MyRegisterCallback<ClickEvent>((_) => LaunchAwakening());
        }

        bool isConnected = IsConnectedToLobby();

        // Both buttons are enabled only when connected to the lobby. SetAsEscapeMenu and room
        // joins re-evaluate the invite button later.
        _mainMenuButton.SetEnabled(isConnected);
        _invitePlayersButton.SetEnabled(isConnected);


        // The first auto-start check runs one second later.
        Invoke(nameof(CheckDebugAutoStart), 1);

        _hasStartCompleted = true;

        // Counts as connected only when the client is connected and in a room. A client that is
        // connected but outside a room takes the disconnected branch.
        SetPhotonConnectionStatus(PhotonNetwork.IsConnected == true && PhotonNetwork.InRoom == true);

        SetupFlipTextAnimation();
    }

    /// <summary>
    /// Ship and escape-ship states switch to the escape layout. The Game state uses the escape
    /// layout only while in the clone tube. Other states leave the layout unchanged.
    /// </summary>
    public void OnLocalGameStateChanged(IState oldstate, IState newstate)
    {
        if (newstate is ShipState
            || newstate is EscapeShipState)
        {
            SetAsEscapeMenu(true);
        }

        if (newstate is Game)
        {
            SetAsEscapeMenu(localPlayerInCloneTube);
        }
    }

    /// <summary>
    /// Removes the same subscriptions as Shutdown but keeps the matchmaking menu reference.
    /// </summary>
    public void Reset()
    {
        GameLoopState.OnLocalGameStateChanged -= OnLocalGameStateChanged;
        PNetwork.OnCreatedOrJoinedRoom -= OnCreatedOrJoinedRoom;
    }
    #endregion

    #region Force Respawn
    public bool respawnOnCooldown = false;
    /// <summary>
    /// Keeps the scheduled re-enable so that SetPhotonConnectionStatus can cancel it early.
    /// </summary>
    public RepeatEventScheduler.RepeatEventHandle respawnReenableHandle = null;
    public const float RESPAWN_COOLDOWN = 60f;
    /// <summary>
    /// Does nothing while on cooldown. Otherwise it disables the button, requests the Game state
    /// for the local player if one exists, and schedules ReenableRespawn with RESPAWN_COOLDOWN as
    /// the delay. The cooldown starts even when there is no local player.
    /// </summary>
    public void ForceRespawn()
    {
        if(respawnOnCooldown == true)
        {
            return;
        }

        respawnOnCooldown = true;
        _forceRespawnButton.SetEnabled(false);

        if(LocalPlayer != null)
        {
            LocalPlayer.RequestGameState(Game.Instance);
        }

        respawnReenableHandle = RepeatEventScheduler.Instance.CreateRepeatEvent(ReenableRespawn, RESPAWN_COOLDOWN, false, true);
    }

    public void ReenableRespawn()
    {
        _forceRespawnButton.SetEnabled(true);
        respawnOnCooldown = false;
    }
    #endregion

    #region Callbacks
    public void OnInvitePressed()
    {
        // Opens the Steam friends overlay. HidePopup(false) then makes the menu visible, so it
        // stays open.
        Steamworks.SteamFriends.ActivateGameOverlay("Friends");

        HidePopup(preventMainMenu: false);
    }

    public void OnPrivateToggled(ChangeEvent<bool> evt)
    {
        // A toggle that is on means a private game, so HostPublicGame becomes false.
        HostPublicGame = !evt.newValue;
        Debug.LogError($"Host public Game: {HostPublicGame}");
    }


    private void OnCreatedOrJoinedRoom()
    {
        _mainmenuRoot.SetVisible(false);
        UpdateInvitePlayersButton(PNetwork.CurrentRoom);
    }
    #endregion

    void UpdateInvitePlayersButton(GameRoom currentRoom)
    {
        // Enabled only when a current room exists.
        bool isConnected = currentRoom != null;

        this._invitePlayersButton.SetEnabled(isConnected);
    }

    #region Checks
    public static bool IsConnectedToUnityCloud()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    /// <summary>
    /// Requires network reachability, a logged-in Steam user and a connected Photon client, checked
    /// in that order with short-circuiting.
    /// </summary>
    public static bool IsConnectedToLobby()
    {
        return
            IsConnectedToUnityCloud()
            && SteamManager.IsUserLoggedIn()
            && PNetwork.ClientConnected;
    }

    public static bool IsLocalProfileBeingReset()
    {
        return false;
    }
    #endregion

    #region Debug Checks
    /// <summary>
    /// Retries every second until connected to the lobby. After that, it opens the ship list with a
    /// synthetic click, but only if the debug flag is set. Without the flag it stops checking
    /// without setting hasAutoStarted.
    /// </summary>
    public void CheckDebugAutoStart()
    {
        if(hasAutoStarted)
        {
            return;
        }

        if(IsConnectedToLobby() == false)
        {
            Invoke(nameof(CheckDebugAutoStart), 1f);
            return;
        }

        if(Game.Instance.debugAutoStartLobby == true)
        {
            hasAutoStarted = true;
            _matchMakingMenu.OnShipListStartButtonClicked(new ClickEvent());
        }
    }
    #endregion

    #region Button Callbacks
    public static void OnResumePressed()
    {
        Game.Instance.RequestResumeLastState();
    }

    public static void OnMainMenuPressed()
    {
        Game.Instance.ResetToShipOrTitle();
    }

    public static void LaunchAwakening()
    {
        Game.Instance.MoveToTutorial();
    }

    public bool hasAutoStarted = false;
    public RegionDropdown regionSelection;
    public void OnTutorialButtonClicked()
    {
    }

    public static void OnQuitGameButtonClicked()
    {
        Game.Instance.QuitGame();
    }

    public static void OnSettingsButtonClicked()
    {
        SettingsMenu.Instance.ShowNow();
    }

    public static void OnLogbookButtonClicked()
    {
        Logbook.Instance.ShowNow();
    }
    #endregion

    #region Visibility
    public void ShowNow()
    {
        // When a game loop state exists, the layout follows the Game instance's clone-tube flag
        // rather than this class's own field.
        if(GameLoopState.Instance != default)
        {
            SetAsEscapeMenu(Game.Instance.localPlayerInClonetube);
            SetVisible();
        }
        else
        {
            SetVisible();
        }
    }
    public void SetVisible() => _mainmenuRoot.SetVisible(true);

    /// <summary>
    /// False shows the menu; true hides it.
    /// </summary>
    void HidePopup(bool preventMainMenu) => _mainmenuRoot.SetVisible(!preventMainMenu);
    #endregion

    /// <summary>
    /// Clears the root's children and drops the references. Event subscriptions are removed by
    /// Shutdown or Reset, not here.
    /// </summary>
    public void Dispose()
    {
        _mainmenuRoot.Clear();
        _mainmenuRoot = null;

        _quitButton = null;
        _settingsButton = null;
        _hostGameButton = null;
        _joinGameButton = null;
        _soloPlayButton = null;
        _invitePlayersButton = null;
        _mainMenuButton = null;
        _resumeButton = null;
        _forceRespawnButton = null;
        _logbookButton = null;
        _matchMakingMenu = null;
        _privateGameToggle = null;

        _localisation = null;

        _isConnectedToPhoton = false;
    }
}
