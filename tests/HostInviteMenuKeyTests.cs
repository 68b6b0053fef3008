/*
 * Drives four client flows through the test engine: hosting a private room through PhotonService,
 * accepting a platform invite that arrives before the first menu, cycling terminal states with the
 * in-game menu key, and firing the grappling hook through the class-ability key. Each test starts
 * with Engine.Reset and builds only the objects its flow touches. It then advances frames with
 * Engine.RunFrames so that start-up code, promises and network callbacks can run before the
 * asserts. Static state the tests change is put back in finally blocks so later tests do not
 * inherit it: the menu-loaded flags, the Photon app id, the panel-hiding event and the input
 * service instance.
 */
using System;
using System.Collections.Generic;
using Gameplay.Utilities;
using Opsive.UltimateCharacterController.Character.Abilities;
using PlatformAbstractionLayer;
using Photon.Pun;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.Game.Player;
using SYSALIN.GameLoopStateMachine.GameStates;
using SYSALIN.Input;
using UnityEngine;
using UI.Popup;
using UI.Settings;
using UnityEngine.InputSystem;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// UI jobs: hosting a Photon room, a platform invite, the in-game menu key, the
/// class-ability key.
/// </summary>
public class HostInviteMenuKeyTests
{
    // Job 6: hosting asks PhotonService for a room; the room is created with the host's choices
    // (private: hidden from the lobby, six players, named after the host) and the promise settles
    // once the service has joined it.
    [Fact]
    public void HostingAPrivateRoomCreatesItHiddenAndSettlesOnceJoined()
    {
        Engine.Reset();
        var service = new GameObject("PhotonService").AddComponent<PhotonService>();
        // A 60 second reconnect interval is far longer than the few frames this test runs.
        service.timeBetweenReconnects = 60f;
        PhotonNetwork.ConnectUsingSettings();
        // Three frames give the connection started by ConnectUsingSettings time to finish before a
        // room is asked for.
        Engine.RunFrames(3);
        // The room name is checked below to begin with this nickname followed by a dash.
        PhotonNetwork.NickName = "Host";

        bool created = false;
        // The asserts below expect this call to yield a hidden, private room; the callback only
        // records that the promise settled.
        service.CreateRoom(false, true).Then(() => created = true);
        // The connecting visual switches to hosting at once, before any frame has run.
        Assert.True(ConnectingVisual.Instance.isHosting);
        Engine.RunFrames(3);

        // After three more frames the room is joined and its name is the one reported by the
        // service and the adventure room manager, and the connecting visual is hidden again.
        Assert.True(created);
        Assert.True(PhotonNetwork.InRoom);
        Assert.False(PhotonNetwork.CurrentRoom.IsVisible);
        Assert.True(service.GetCurrentRoomPrivate());
        Assert.Equal(6, service.GetCurrentPlayerLimit());
        Assert.StartsWith("Host-", PhotonNetwork.CurrentRoom.Name);
        Assert.Equal(PhotonNetwork.CurrentRoom.Name, service.GetCurrentRoomName());
        Assert.Equal(PhotonNetwork.CurrentRoom.Name, AdventureRoomManager.Instance.CurrentRoom.Server);
        Assert.False(ConnectingVisual.Instance.IsShown);
        Assert.True(Main.photonReady);
    }

    // Job 7: an invite that comes before the first menu waits for it; then the invite panel
    // opens, and choosing to join enters the sender's platform lobby, which (reported a frame
    // later, as the platform answers) connects to Photon.
    [Fact]
    public void AnInviteWaitsForTheMenuAndJoiningItEntersTheSendersLobbyAndConnects()
    {
        Engine.Reset();
        // Both static flags are reset so that the invite arrives while no first menu counts as
        // loaded; the finally block resets them again.
        Main.firstMenuLoaded = false;
        MenuScreenController._isInitialized = false;
        // Clears any login result cached by an earlier test.
        PlayFabAuthenticationService.cachedResult = null;
        // Saves the configured realtime app id for the finally block before setting the test's own
        // value.
        string appId = PhotonNetwork.PhotonServerSettings.AppSettings.AppIdRealtime;
        PhotonNetwork.PhotonServerSettings.AppSettings.AppIdRealtime = "app";
        new GameObject("GameStateMachine").AddComponent<GameStateMachine>();
        new GameObject("PhotonService").AddComponent<PhotonService>().timeBetweenReconnects = 60f;
        var platform = new GameObject("PlatformService").AddComponent<PlatformService>();
        // The invite popup is the one held by the controller that CreateMenus builds; it then gets
        // a document loaded from its UXML and a localization provider.
        var invite = (GroupInvitePopup)CreateMenus().GroupInvitePopup;
        invite.doc = invite.gameObject.AddComponent<UIDocument>();
        invite.doc.visualTreeAsset = VisualTreeAsset.Load("src/UI/Popup/GroupInvitePopup.uxml");
        invite.localization = invite.gameObject.AddComponent<UILocalizationProvider>();
        // Two frames let the newly added components start before the platform session exists.
        Engine.RunFrames(2);
        // Initializes the platform session as a guest with UlwaysOnline set; static platform state
        // exists from here on, so the rest runs inside try.
        PlatformSession.Init(new InitInfo(true, "Guest", UlwaysOnline: true));
        try
        {
            // The invite from the friend's lobby arrives now, while the first menu still has not
            // loaded.
            PlatformSession.ReceiveInvite(new UserID("friend"), "lobby-7");
            Engine.RunFrames(2);
            // Two frames are not enough: the invite is still held back and not yet pending on the
            // main menu service.
            Assert.Null(MainMenuService.Instance.PendingInvite);

            // After a hundred more frames the invite has been handed over as pending.
            Engine.RunFrames(100);
            Assert.NotNull(MainMenuService.Instance.PendingInvite);

            Assert.True(invite.gameObject.activeSelf);
            // A pooled click sent straight to the confirm button stands for the player choosing to
            // join; the using block returns the event to its pool.
            using (ClickEvent evt = ClickEvent.GetPooled())
            {
                evt.target = invite.ConfirmButton;
                invite.ConfirmButton.SendEvent(evt);
            }
            Engine.RunFrames(10);

            // After the join, both the platform session and the platform service report the
            // sender's lobby. The lobby id is also stored on the local player's properties as the
            // id used to join the game.
            Assert.Equal(new LobbyID("lobby-7"), PlatformSession.CurrentLobbyID);
            Assert.Equal(new LobbyID("lobby-7"), platform.currentLobbyID);
            Assert.True(PhotonNetwork.IsConnected);
            Assert.Equal("lobby-7", PhotonNetwork.LocalPlayer.CustomProperties[PlayerProperty.playerUserIDUsedToJoinGame]);
        }
        finally
        {
            // Restores the flags and the app id even when an assertion fails.
            MenuScreenController._isInitialized = false;
            Main.firstMenuLoaded = false;
            PhotonNetwork.PhotonServerSettings.AppSettings.AppIdRealtime = appId;
        }
    }

    /// <summary>
    /// The menu screens the menu scene holds, each on its own inactive object.
    /// </summary>
    private static MenuScreenController CreateMenus()
    {
        // Every screen field of the controller gets its own screen object from Screen, one per
        // menu screen type.
        var controller = new GameObject("Menus").AddComponent<MenuScreenController>();
        controller.TitleMenu = Screen<TitleMenu>();
        controller.EscapeMenu = Screen<ConfirmMenuScreen>();
        controller.MatchMakingMenu = Screen<MatchMakingMenu>();
        controller.Codex = Screen<PopupConfirmationScreen>();
        controller.Settings = Screen<SettingsUIPanel>();
        controller.LeavePopup = Screen<ApplyPopup>();
        controller.ConfirmPopup = Screen<ConfirmPopup>();
        controller.GroupInvitePopup = Screen<GroupInvitePopup>();
        controller.EnterJoinCodePopup = Screen<EnterJoinCodePopup>();
        controller.GetJoinCodePopup = Screen<GetJoinCodePopup>();
        controller.ReportCodePopup = Screen<ReportPopup>();
        controller.KeybindPopup = Screen<KeyBindPopup>();
        controller.MessagePopup = Screen<UI.Popup.MessagePopup>();
        controller.NoRoomsAvailablePopup = Screen<NoRoomsAvailablePopup>();
        return controller;
    }

    private static T Screen<T>() where T : MenuScreen
    {
        var screenObject = new GameObject(typeof(T).Name);
        // The object is made inactive before the component is added, so Unity does not run the
        // screen's Awake or OnEnable until something activates it.
        screenObject.SetActive(false);
        return screenObject.AddComponent<T>();
    }

    // Job 8: the in-game menu key (the toggle enables its own action) hides the open panel and
    // moves the game between the ship's terminal states.
    [Fact]
    public void TheInGameMenuKeyHidesTheOpenPanelAndMovesBetweenTerminalStates()
    {
        Engine.Reset();
        // The four states become children of the machine's object through AddState; the key
        // presses below move the machine among them.
        var machine = new GameObject("GameStateMachine").AddComponent<GameStateMachine>();
        AddState<GSIngame>(machine);
        AddState<GameStateOutbound>(machine);
        AddState<GameStateConstruction>(machine);
        AddState<GameStateCaptainLobby>(machine);
        var toggleObject = new GameObject("ToggleInGameMenu");
        // The action is assigned while the object is inactive, so the toggle already has it when
        // activation runs its enable step.
        toggleObject.SetActive(false);
        var toggle = toggleObject.AddComponent<ToggleInGameMenu>();
        toggle._toggleGameMenuAction = new InputAction("ToggleInGameMenu");
        toggleObject.SetActive(true);
        var hidden = new List<PanelType>();
        // The static hide-all event is swapped for a recorder of the panels asked to hide; finally
        // puts the previous handler back.
        Action<PanelType> previous = RootCanvas.hideAllPanelEvent;
        RootCanvas.hideAllPanelEvent = hidden.Add;
        // One press is a trigger at 1 followed by a release at 0, so the action sees a full press
        // and release each time.
        void Press()
        {
            toggle._toggleGameMenuAction.Trigger(1f);
            toggle._toggleGameMenuAction.Trigger(0f);
        }
        try
        {
            // Starts from the outbound state and clears any hides that entering it produced.
            machine.ChangeState<GameStateOutbound>();
            hidden.Clear();
            // Trace: pressing from outbound reaches construction, and the outbound panel is the
            // first hidden. The next press reaches the captain lobby, and the third returns to
            // construction. The spaceship panel must have been hidden somewhere along the way.
            Press();
            Assert.True(machine.IsInState<GameStateConstruction>());
            Assert.Equal(PanelType.Outbound, hidden[0]);
            Press();
            Assert.True(machine.IsInState<GameStateCaptainLobby>());
            Press();
            Assert.True(machine.IsInState<GameStateConstruction>());
            Assert.Contains(PanelType.SpaceShip, hidden);
        }
        finally
        {
            RootCanvas.hideAllPanelEvent = previous;
        }
    }

    // Job 46: the local player's class-ability key reaches the character's class ability through
    // its class-ability manager: the grappling hook fires its hook; pressed again while that hook
    // is in flight, it fires no second one.
    [Fact]
    public void TheClassAbilityKeyFiresTheGrapplingHookOnceWhileItsHookIsOut()
    {
        Engine.Reset();
        // The helper builds the player, returns its hook ability and hands back the bound key
        // action.
        var hook = GrapplingPlayer(out var key);
        try
        {
            // Two frames let the player and the input service finish starting before the key is
            // used.
            Engine.RunFrames(2);

            // The first press and release fires a head projectile, which the ability then exposes
            // as its active instance.
            key.Trigger(1f);
            key.Trigger(0f);
            var firstHook = hook.ActiveHeadProjectileInstance;
            Assert.NotNull(firstHook);

            // A second press while that projectile is active must leave the same instance in
            // place.
            key.Trigger(1f);
            key.Trigger(0f);
            Assert.Same(firstHook, hook.ActiveHeadProjectileInstance);
        }
        finally
        {
            // Drops the input service singleton the helper created, so the next test builds a new
            // one.
            InputService._instance = null;
        }
    }

    /// <summary>
    /// The scene of job 46: a local player whose class ability is the grappling hook, and the
    /// class-ability key bound in the input service (handed back in <paramref name="key"/>).
    /// </summary>
    internal static ChannelGrapplingHook GrapplingPlayer(out InputAction key)
    {
        // Builds an input asset with one gameplay map whose UseClassAbility action is bound to the
        // Q key, and returns that action through key.
        var asset = ScriptableObject.CreateInstance<InputActionAsset>();
        key = asset.AddActionMap(InputService.INPUTMAP_GAMEPLAY).AddAction("UseClassAbility", binding: "<Keyboard>/q");
        // The references object is registered under the input service's asset path, pointing its
        // class-ability entry at the new action.
        var references = ScriptableObject.CreateInstance<InputActionReferences>();
        references.UseClassAbility = ScriptableObject.CreateInstance<InputActionReference>();
        references.UseClassAbility.Set(key);
        Resources.Register(InputService.INPUT_ACTION_ASSET_PATH, references);
        // Clearing the singleton makes Instance create a new service, and RunToEnd drives its
        // Initialize routine to the end before returning.
        InputService._instance = null;
        Routines.RunToEnd(InputService.Instance.Initialize());
        // Adds the scene-wide objects of this setup: a main camera transform, a gameplay manager
        // and a networked player-controlled ship.
        UltimateCharacterController.MainCameraTransform = new GameObject("MainCamera").transform;
        new GameObject("Gameplay").AddComponent<SYSALIN.Game.GameplayManager>();
        var crewShip = new GameObject("CrewShip");
        crewShip.AddComponent<PhotonView>();
        crewShip.AddComponent<SYSALIN.Space.PlayerControlledShip>();
        var playerObject = new GameObject("LocalPlayer");
        // The player object stays inactive while its components are added and wired, and is
        // activated only at the end, so their start-up runs with every reference set.
        playerObject.SetActive(false);
        playerObject.AddComponent<PhotonView>();
        playerObject.AddComponent<Opsive.Shared.Input.PlayerInput>();
        var locomotion = playerObject.AddComponent<CustomCharacterLocomotion>();
        playerObject.AddComponent<PlayerParameters>();
        playerObject.AddComponent<PlayerStatsComponent>();
        // The local player gets this locomotion, and the character controller is pointed at this
        // object as its created character.
        playerObject.AddComponent<LocalPlayer>().Locomotion = locomotion;
        playerObject.AddComponent<UltimateCharacterController>().createdCharacter = playerObject;
        playerObject.AddComponent<Rigidbody>();
        new GameObject("RepeatEventScheduler").AddComponent<RepeatEventScheduler>();
        // The client locomotion object is parented under the player object.
        new GameObject("ClientLocomotion").AddComponent<ClientUltimateCharacterLocomotion>().transform.SetParent(playerObject.transform);
        // The projectile prefab carries a rigidbody, the hook projectile component and a room
        // point, and becomes the hook's head projectile prefab.
        var projectile = Engine.CreatePrefab("HookProjectile");
        projectile.AddComponent<Rigidbody>();
        var hook = new ChannelGrapplingHook
        {
            headProjectilePrefab = projectile.AddComponent<GrapplingHookProjectile>(),
            range = new ModifiableFloat(30f),
            projectileSpeed = 20f,
            FiniteTimeDuration = new ModifiableFloat(5f),
            characterGrappleAcceleration = 10f
        };
        hook.headProjectilePrefab.roomPoint = projectile.AddComponent<Gameplay.Atmosphere.RoomPoint>();
        // The hook is the character's only ability, and the class-ability manager is given the
        // same locomotion.
        locomotion.Abilities = new Ability[] { hook };
        playerObject.AddComponent<ClassAbilityManager>().locomotion = locomotion;
        playerObject.SetActive(true);
        return hook;
    }

    /// <summary>
    /// Parents each state object under the machine's transform and returns the added state
    /// component.
    /// </summary>
    private static T AddState<T>(GameStateMachine machine) where T : GSBase
    {
        var stateObject = new GameObject(typeof(T).Name);
        stateObject.transform.SetParent(machine.transform);
        return stateObject.AddComponent<T>();
    }
}
