/*
 * Builds the start scene in code and drives SYSALIN core's start and its jobs J01 to J19 through
 * the entries the engine or the player uses: scene loads, state changes, input actions, console
 * commands, Photon events, and PlayFab and cloud calls. CreateStartScene resets the engine and
 * hooks Application.logMessageReceived so that error and exception lines collect in s_Errors. It
 * then adds the state machine with its states, the managers GSIngame works with, a clone tube, and
 * the player character prefab cached in Photon's DefaultPool. Tests advance time with
 * Engine.RunFrames or RunFrame and assert on the static state left in ClientState, PlayerProfile,
 * PhotonNetwork and the singletons. Because that state is shared, tests reset what they read first
 * and remove global listeners in finally, and the Engine collection keeps them from running in
 * parallel.
 */
using System;
using System.Collections.Generic;
using Photon.Pun;
using SYSALIN.Client;
using SYSALIN.Game;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.GameLoopStateMachine.GameStates;
using SYSALIN.Profile;
using SYSALIN.UI;
using SYSALIN.Utils;
using UnityEngine;
using ResourceAssets;
using Xunit;
using Config = SYSALIN.Game.Player.Config;
using LocalPlayer = SYSALIN.Game.Player.LocalPlayer;
using PlayerParameters = SYSALIN.Game.Player.PlayerParameters;
using PlayerStatsComponent = SYSALIN.Game.Player.PlayerStatsComponent;
using SpawnSystem = SYSALIN.Game.Player.SpawnSystem;

/// <summary>
/// SYSALIN core's start and its jobs J01-J19, each from the entry the engine or the player uses.
/// </summary>
[Collection("Engine")]
public class CoreStartJobsTests
{
    /// <summary>
    /// Scene 1 as the start holds it: the state machine and its states, the Photon connector, the
    /// asset controller, the profile loader, what GSIngame talks to, and the spawn system with a
    /// clone tube and the character prefab (player, parameters, stats, inventory, animator).
    /// </summary>
    static GameStateMachine CreateStartScene()
    {
        Engine.Reset();
        // Clearing here means s_Errors holds only lines logged since this scene was built.
        s_Errors.Clear();
        Application.logMessageReceived -= CollectError;
        // Removing the handler before adding it leaves exactly one subscription however often the
        // scene is built, so each error is recorded once.
        Application.logMessageReceived += CollectError;
        var machine = new GameObject("GameStateMachine").AddComponent<GameStateMachine>();
        // AddState gives every state its own child GameObject under the machine.
        var loading = AddState<GSLoading>(machine);
        var intro = AddState<GSIntro>(machine);
        AddState<GSLoadingGame>(machine);
        AddState<GSIngame>(machine);
        AddState<GSEndSession>(machine);
        AddState<GSEndTallyScreen>(machine);
        AddState<GSJoinExternalGame>(machine);
        AddState<GSClientStartGame>(machine);
        AddState<GameStateConstruction>(machine);
        AddState<GameStateCaptainLobby>(machine);
        AddState<GameStateOutbound>(machine);
        // The machine starts in GSLoading. A 0.5 s intro lets the intro end well within the 120
        // frames RunStartIntoTheGame allows.
        machine.startState = loading;
        intro._introTime = 0.5f;
        // The connector is handed the same GSLoading instance the machine starts in.
        new GameObject("PhotonConnector").AddComponent<PhotonConnector>().loadingState = loading;
        new GameObject("RSGAssetController").AddComponent<RSGAssetController>();
        new GameObject("PlayerProfileLoader").AddComponent<PlayerProfileLoader>();
        new GameObject("LevelManager").AddComponent<LevelManager>();
        new GameObject("RoomManager").AddComponent<RoomManager>();
        new GameObject("StatusManager").AddComponent<StatusManager>();
        new GameObject("DialogSystem").AddComponent<DialogSystem>();
        new GameObject("OverwatchLoadingUI").AddComponent<OverwatchLoadingUI>();
        new GameObject("CameraViewController").AddComponent<CameraViewController>();
        new GameObject("Configurations").AddComponent<SYSALIN.Configurations>();
        new GameObject("GameControl").AddComponent<GameControl>();
        new GameObject("GameplayManager").AddComponent<GameplayManager>();
        new GameObject("SceneRoutineRunner").AddComponent<SceneRoutineRunner>();
        new GameObject("PlayerProfileManager").AddComponent<PlayerProfileManager>();
        new GameObject("GameManager").AddComponent<GameManager>();
        new GameObject("NetRunner").AddComponent<SYSALIN.NetRunner>();
        var sessionHost = new GameObject("GameSessionManager");
        // Both managers get a PhotonView, added on the same GameObject before the manager
        // component itself.
        sessionHost.AddComponent<PhotonView>();
        sessionHost.AddComponent<GameSessionManager>();
        var spawnHost = new GameObject("SpawnSystem");
        spawnHost.AddComponent<PhotonView>();
        spawnHost.AddComponent<SpawnSystem>();

        var tubeObject = new GameObject("CloneTube");
        // The tube stays inactive while its entry button and spawn point are attached, then is
        // activated with both set; the spawn point is parented under the tube.
        tubeObject.SetActive(false);
        tubeObject.AddComponent<PhotonView>();
        var tube = tubeObject.AddComponent<CloneTube>();
        var button = new GameObject("EntryButton");
        button.AddComponent<BoxCollider>();
        tube.entryButton = button.AddComponent<HoldClickerInteractable>();
        tube.SpawnPosition = new GameObject("SpawnPosition").transform;
        tube.SpawnPosition.SetParent(tube.transform);
        tubeObject.SetActive(true);

        // The prefab is named Config.PLAYER_CHARACTER_PREFAB_PATH and put into DefaultPool's
        // ResourceCache under that name, so PUN instantiation by that path finds this object
        // instead of loading a resource. It stays inactive, as a template.
        var prefab = new GameObject(Config.PLAYER_CHARACTER_PREFAB_PATH);
        prefab.SetActive(false);
        prefab.AddComponent<PhotonView>();
        var locomotion = prefab.AddComponent<CustomCharacterLocomotion>();
        prefab.AddComponent<PlayerParameters>();
        prefab.AddComponent<PlayerStatsComponent>();
        prefab.AddComponent<Opsive.UltimateCharacterController.Inventory.Inventory>();
        prefab.AddComponent<Opsive.Shared.Input.PlayerInput>();
        // The Animator sits on a child named "Model", not on the prefab root.
        new GameObject("Model").AddComponent<Animator>().transform.SetParent(prefab.transform);
        // LocalPlayer is given the locomotion component added above.
        prefab.AddComponent<LocalPlayer>().Locomotion = locomotion;
        ((DefaultPool)PhotonNetwork.PrefabPool).ResourceCache[prefab.name] = prefab;
        return machine;
    }

    /// <summary>
    /// Names the state's GameObject after the state type, parents it under the machine, and returns
    /// the component so callers can set fields such as _introTime.
    /// </summary>
    static T AddState<T>(GameStateMachine machine) where T : GSBase
    {
        var stateObject = new GameObject(typeof(T).Name);
        stateObject.transform.SetParent(machine.transform);
        return stateObject.AddComponent<T>();
    }

    /// <summary>
    /// Shared by every test; only CreateStartScene clears it.
    /// </summary>
    static readonly List<string> s_Errors = new List<string>();

    static void CollectError(string condition, string stackTrace, LogType type)
    {
        // Warnings and plain logs are ignored. Only Error and Exception entries count, and only
        // the message is kept, not the stack trace.
        if (type == LogType.Error || type == LogType.Exception)
        {
            s_Errors.Add(condition);
        }
    }

    /// <summary>
    /// Runs the start into the game and a second on; the error lines logged since the scene was
    /// made are in s_Errors.
    /// </summary>
    static void RunStartIntoTheGame(GameStateMachine machine)
    {
        // 120 frames from scene creation; if GSIngame is not current by then, the IsType assert
        // fails the calling test.
        Engine.RunFrames(120);
        Assert.IsType<GSIngame>(machine.CurrentState);
    }

    [Fact]
    public void StartSignsInLoadsTheProfileAndPutsTheLocalPlayerInTheClientGame()
    {
        // Profile, PlayFab credentials and the local player's properties are cleared, so the start
        // itself has to sign in and publish the PlayFab id.
        PlayerProfile.instance = null;
        PlayFab.PlayFabClientAPI.ForgetAllCredentials();
        PhotonNetwork.LocalPlayer.CustomProperties.Clear();
        var machine = CreateStartScene();

        RunStartIntoTheGame(machine);

        // No error or exception may have been logged from scene creation through the start.
        Assert.Empty(s_Errors);
        Assert.True(PlayFab.PlayFabClientAPI.IsClientLoggedIn());
        Assert.NotNull(PlayerProfile.instance);
        var local = PhotonNetwork.LocalPlayer;
        Assert.Equal(PlayerProfile.GetPlayFabID(), local.CustomProperties[ClientNetwork.PlayFabProperty]);
        // Checked after the equality, so that the equality cannot pass with both sides null.
        Assert.NotNull(PlayerProfile.GetPlayFabID());
        var player = LocalPlayer.Instance;
        Assert.Same(local, player.PhotonPlayer);
        Assert.Equal(local.ActorNumber, player.ActorId);
        Assert.Equal(local.NickName, player.DisplayName);
        // The same LocalPlayer instance must be registered in ClientGame.Current under its actor
        // number and be GameRoot's local actor. The room lifecycle must list the local player
        // alone.
        Assert.Same(player, ClientGame.Current.GetPlayer(local.ActorNumber));
        Assert.Same(player.gameObject, GameRoot.instance.LocalPlayer.actor);
        Assert.Equal(new List<Photon.Realtime.Player> { local }, new MultiplayerManager.RoomPlayerLifecycle().RoomPlayers);
        Assert.True(ClientState.LocalPlayerStats.IsPlaying.Value);
    }

    [Fact]
    public void J01BootSceneStartsTheServicesThenLoadsSceneOne()
    {
        Engine.Reset();
        // IsInitialized is static; it is reset so that the assertion can only pass if this boot
        // sets it.
        SYSALIN.Services.IsInitialized = false;
        // Build index 0 is registered with a callback that adds Services when Boot loads, while
        // index 1 is registered with nothing. After scene 0 loads and 20 frames run, Services must
        // be up with its platform and input services, and build index 1 must be active.
        UnityEngine.SceneManagement.SceneManager.RegisterBuildScene(0, "Boot", () => new GameObject("Services").AddComponent<SYSALIN.Services>());
        UnityEngine.SceneManagement.SceneManager.RegisterBuildScene(1, "Main");

        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Engine.RunFrames(20);

        Assert.True(SYSALIN.Services.IsInitialized);
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(SYSALIN.Services.Instance.GetService<SYSALIN.SystemPlatform>());
        Assert.NotNull(SYSALIN.Services.Instance.GetService<SYSALIN.Input.InputService>());
    }

    [Fact]
    public void J02EnteringAStateLoadsItsScenesAndLeavingUnloadsThem()
    {
        Engine.Reset();
        // LoadedScenes is static and cleared here, so entries left by earlier tests cannot satisfy
        // IsSceneLoaded.
        GSBase.LoadedScenes.Clear();
        UnityEngine.SceneManagement.SceneManager.RegisterBuildScene(1, "Main");
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        Engine.RunFrame();
        var machine = new GameObject("GameStateMachine").AddComponent<GameStateMachine>();
        var intro = AddState<GSIntro>(machine);
        var loading = AddState<GSLoading>(machine);
        // The long intro time keeps GSIntro from ending by itself during these frames, so only
        // ChangeState moves the machine on.
        intro._introTime = 100f;
        // unloadOnExit marks IntroStage to be unloaded when the state is left. The checks ask once
        // by name and once by build index 7.
        intro.scenesToLoadOnEnter.Add(new SceneLoaderDefinition { sceneName = "IntroStage", buildIndex = 7, unloadOnExit = true });
        machine.startState = intro;

        Engine.RunFrames(3);
        Assert.True(UnityEngine.SceneManagement.SceneManager.GetSceneByName("IntroStage").isLoaded);
        Assert.True(GSBase.IsSceneLoaded("IntroStage"));

        machine.ChangeState(loading);
        Engine.RunFrames(3);
        Assert.False(UnityEngine.SceneManagement.SceneManager.GetSceneByName("IntroStage").isLoaded);
        Assert.False(GSBase.IsSceneLoaded(7));
    }

    [Fact]
    public void J03IntroEndRaisesItsFadeAndMovesOnToLoadingTheGame()
    {
        Engine.Reset();
        var machine = new GameObject("GameStateMachine").AddComponent<GameStateMachine>();
        var intro = AddState<GSIntro>(machine);
        AddState<GSLoadingGame>(machine);
        // The intro time is long, so only EndIntro ends it. The listener counts how many times the
        // fade event fires.
        intro._introTime = 100f;
        intro.fadeStartedEvent = new UnityEngine.Events.UnityEvent();
        int fades = 0;
        intro.fadeStartedEvent.AddListener(() => fades++);
        machine.ChangeState(intro);

        // No frames run after EndIntro, so the fade and the move to GSLoadingGame both happen
        // within the call.
        intro.EndIntro();

        Assert.Equal(1, fades);
        Assert.True(machine.IsInState<GSLoadingGame>());
    }

    [Fact]
    public void J04ReenteringTheGameResumesTheSaveAtTheRoomItRecorded()
    {
        var machine = CreateStartScene();
        RunStartIntoTheGame(machine);
        var save = ClientState.CurrentSave;
        // LoadNode(3) moves the room manager to node 3, and the current save records it as
        // RoomIndex.
        RoomManager.Instance.LoadNode(3);
        Assert.Equal(3, save.RoomIndex);

        // Re-entering through GSLoadingGame must reach GSIngame within 3 frames, keep the very
        // same save object and restore node 3.
        machine.ChangeState<GSLoadingGame>();
        Engine.RunFrames(3);

        Assert.True(machine.IsInState<GSIngame>());
        Assert.Same(save, ClientState.CurrentSave);
        Assert.Equal(3, RoomManager.Instance.CurrentNodeIndex);
    }

    [Fact]
    public void J05GameEndedShowsTheTallyScreenThenReturnsToTheClientStart()
    {
        var machine = CreateStartScene();
        var endSession = machine.GetState<GSEndSession>();
        // The tally scenes get build indexes 5 and 6 before the start runs.
        endSession.tallyScene = new SceneLoaderDefinition { sceneName = "Tally", buildIndex = 5 };
        machine.GetState<GSEndTallyScreen>().scenesToLoadOnEnter.Add(new SceneLoaderDefinition { sceneName = "TallyMenu", buildIndex = 6 });
        RunStartIntoTheGame(machine);
        var session = ClientState.GameSession;

        // Raises the record-changed event with Failure through Opsive's EventHandler. The session
        // must end with SHIP_DESTROYED and the local player must stop counting as playing.
        Opsive.Shared.Events.EventHandler.ExecuteEvent(GameplaySettings.Instance.EVENTGROUPRECORDCHANGED, ClientGameState.Failure);
        Engine.RunFrames(2);
        Assert.True(machine.IsInState<GSEndSession>());
        Assert.Equal(EndReason.SHIP_DESTROYED, endSession.Results.EndReason);
        Assert.Equal(ClientGameState.Failure, session.SuccessOrFailState);
        Assert.False(ClientState.LocalPlayerStats.IsPlaying.Value);

        // LoadTallyScreen is called directly. After 5 frames the machine is in GSEndTallyScreen,
        // and 60 more bring it back to GSClientStartGame; by then the captured session is ending
        // and ClientState.GameSession is null.
        endSession.LoadTallyScreen();
        Engine.RunFrames(5);
        Assert.True(machine.IsInState<GSEndTallyScreen>());

        Engine.RunFrames(60);
        Assert.True(machine.IsInState<GSClientStartGame>());
        Assert.True(session.IsEnding);
        Assert.Null(ClientState.GameSession);
    }

    [Fact]
    public void J06RoomCodeJoinsThatRoomAndAnEmptyCodeGoesBackToThePlayMenu()
    {
        var machine = CreateStartScene();
        RunStartIntoTheGame(machine);
        var join = machine.GetState<GSJoinExternalGame>();

        // With an empty code, ChangeState alone lands in GameStateCaptainLobby, without any frames
        // running.
        join.SetPhotonRoomToJoin("");
        machine.ChangeState<GSJoinExternalGame>();
        Assert.True(machine.IsInState<GameStateCaptainLobby>());

        // ROOM42 is registered on the networking client so the join can find it. Ten frames later
        // the current room must be ROOM42 and the cloud region "eu".
        PhotonNetwork.NetworkingClient.AddServerRoom("ROOM42", 1, 4);
        join.SetPhotonRoomToJoin("ROOM42");
        join.SetRegionToJoin("eu");
        machine.ChangeState<GSJoinExternalGame>();
        Engine.RunFrames(10);

        Assert.Equal("ROOM42", PhotonNetwork.CurrentRoom.Name);
        Assert.Equal("eu", PhotonNetwork.CloudRegion);
    }

    /// <summary>
    /// The debug menu as the dev scene holds it: its toggle action and its debug input actions,
    /// with the input manager it hands the cameras to.
    /// </summary>
    static SYSALIN.DebugMenu CreateDebugMenu()
    {
        // Every action is a new InputAction made from a name alone, with no bindings; the tests
        // fire them with Trigger. InputManager is added before the menu.
        Engine.Reset();
        new GameObject("InputManager").AddComponent<InputManager>();
        var menu = new GameObject("DebugMenu").AddComponent<SYSALIN.DebugMenu>();
        menu._toggleInGameMenu = new UnityEngine.InputSystem.InputAction("ToggleInGameMenu");
        menu._debugInputActions = new SYSALIN.DebugInputActions
        {
            _toggleDebugMenuInput = new UnityEngine.InputSystem.InputAction("ToggleDebugMenu"),
            _toggleDebugMenuConsole = new UnityEngine.InputSystem.InputAction("ToggleDebugConsole"),
            _mouseX = new UnityEngine.InputSystem.InputAction("MouseX"),
            _mouseY = new UnityEngine.InputSystem.InputAction("MouseY"),
            _vertical = new UnityEngine.InputSystem.InputAction("Vertical"),
            _horizontal = new UnityEngine.InputSystem.InputAction("Horizontal"),
            _roll = new UnityEngine.InputSystem.InputAction("Roll"),
        };
        Engine.RunFrames(2);
        return menu;
    }

    [Fact]
    public void J07DebugMenuActionTogglesTheOverlay()
    {
        var menu = CreateDebugMenu();
        Assert.False(SYSALIN.DebugMenu.IsDebugMenuVisible);

        // Each trigger with value 1 flips the static IsDebugMenuVisible, so a second trigger hides
        // the overlay again.
        menu._debugInputActions._toggleDebugMenuInput.Trigger(1f);
        Assert.True(SYSALIN.DebugMenu.IsDebugMenuVisible);

        menu._debugInputActions._toggleDebugMenuInput.Trigger(1f);
        Assert.False(SYSALIN.DebugMenu.IsDebugMenuVisible);
    }

    [Fact]
    public void J08DebugMenuHoldsTheCheatPages()
    {
        var menu = CreateDebugMenu();

        // TryGetDebugMenu must find all five cheat pages on a freshly built menu.
        Assert.True(menu.TryGetDebugMenu<SYSALIN.DebugSpawnObjects>(out _));
        Assert.True(menu.TryGetDebugMenu<SYSALIN.DebugConstructModule>(out _));
        Assert.True(menu.TryGetDebugMenu<SYSALIN.DebugPlayerProfile>(out _));
        Assert.True(menu.TryGetDebugMenu<SYSALIN.DebugPlayerPerks>(out _));
        Assert.True(menu.TryGetDebugMenu<SYSALIN.DebugSessionWindow>(out _));
    }

    [Fact]
    public void J09ConsoleBindsAKeyWhoseCommandActionRunsTheCommand()
    {
        Engine.Reset();
        var asset = ScriptableObject.CreateInstance<UnityEngine.InputSystem.InputActionAsset>();
        // The Debugging map's Command action is bound to any keyboard key; the console binding
        // decides which key runs which command.
        var command = asset.AddActionMap("Debugging").AddAction("Command", binding: "<Keyboard>/anyKey");
        new GameObject("DebugCommandInput").AddComponent<UnityEngine.InputSystem.PlayerInput>().actions = asset;
        var timeOfDay = new GameObject("TimeOfDay").AddComponent<SYSALIN.Client.Player.Input.TimeOfDayControl>();
        // RuntimeInit is called by hand here, then two frames run before the console is used.
        SYSALIN.Client.Player.Input.DebugCommandInput.RuntimeInit();
        Engine.RunFrames(2);

        // The console must accept binding F7 to SetTimeOfDay.
        Assert.True(IngameDebugConsole.DebugLogConsole.ExecuteCommand("bind F7 SetTimeOfDay"));
        command.Trigger(1f, UnityEngine.InputSystem.Keyboard.current[UnityEngine.InputSystem.Key.F7]);
        // Firing Command with F7 held runs the bound command, which sets timeOfDay to 15.
        Assert.Equal(15f, timeOfDay.timeOfDay);

        // Command is released to 0 first so the next trigger counts as a new press. F8 has no
        // binding, so timeOfDay stays at 15.
        command.Trigger(0f);
        command.Trigger(1f, UnityEngine.InputSystem.Keyboard.current[UnityEngine.InputSystem.Key.F8]);
        Assert.Equal(15f, timeOfDay.timeOfDay);
    }

    [Fact]
    public void J10CloudSignInStaysAuthenticatedWhenTheServiceSignsInAgain()
    {
        Engine.Reset();
        // Instance is cleared so that adding the component below creates a fresh authenticator.
        SYSALIN.Cloud.Authenticate.CloudAuthenticate.Instance = null;
        int authenticated = 0;
        Action onAuthenticated = () => authenticated++;
        // The delegate is held in a variable so finally can remove this same handler from the
        // static event.
        SYSALIN.Cloud.Authenticate.CloudAuthenticate.OnAuthenticated += onAuthenticated;
        try
        {
            new GameObject("CloudAuthenticate").AddComponent<SYSALIN.Cloud.Authenticate.CloudAuthenticate>();
            // Sign-in completes asynchronously. Up to 200 frames with a 5 ms sleep each give it
            // roughly a second, and exactly one OnAuthenticated must fire.
            for (int i = 0; i < 200 && authenticated == 0; i++)
            {
                Engine.RunFrame();
                System.Threading.Thread.Sleep(5);
            }
            Assert.Equal(1, authenticated);
            Assert.True(SYSALIN.Cloud.Authenticate.CloudAuthenticate.IsAuthenticated);

            var service = Unity.Services.Authentication.AuthenticationService.Instance;
            // Signing the service out directly must clear IsAuthenticated at once. Signing in
            // again, waited on synchronously, must set it back with no new authenticator.
            service.SignOut();
            Assert.False(SYSALIN.Cloud.Authenticate.CloudAuthenticate.IsAuthenticated);
            service.SignInAnonymouslyAsync().Wait();
            Assert.True(SYSALIN.Cloud.Authenticate.CloudAuthenticate.IsAuthenticated);
        }
        finally
        {
            SYSALIN.Cloud.Authenticate.CloudAuthenticate.OnAuthenticated -= onAuthenticated;
        }
    }

    [Fact]
    public void J18TheClientGameBusAndTheViewBusCarryEveryKindOfChannel()
    {
        var machine = CreateStartScene();
        // Added before the start runs; ViewEventBus.Instance must later be this very object.
        var viewBus = new GameObject("ViewEventBus").AddComponent<SYSALIN.Client.ViewEventBus>();
        RunStartIntoTheGame(machine);

        var bus = ClientGame.Current.ModelEventBus;
        // GetFields with no flags returns every public field. Each field whose type derives from
        // AbstractChannel must be filled on ClientGame's bus, so a channel field left unassigned
        // fails here.
        foreach (var field in typeof(SYSALIN.Network.ModelEventBus).GetFields())
        {
            if (typeof(SYSALIN.Network.AbstractChannel).IsAssignableFrom(field.FieldType))
            {
                Assert.NotNull(field.GetValue(bus));
            }
        }
        var changed = new List<string>();
        // Publishing (1, "rank", "3") must reach the subscriber exactly once, formatted as
        // "1:rank=3".
        bus.OnPlayerGamePropertyChanged.actionEvent += (actor, key, value) => changed.Add($"{actor}:{key}={value}");
        bus.OnPlayerGamePropertyChanged.Publish(1, "rank", "3");
        Assert.Equal(new List<string> { "1:rank=3" }, changed);

        Assert.Same(viewBus, SYSALIN.Client.ViewEventBus.Instance);
        int full = 0;
        viewBus.OnGravityScoopFull.actionEvent += () => full++;
        viewBus.OnGravityScoopFull.Publish();
        Assert.Equal(1, full);
    }

    [Fact]
    public void J19SpawnedObjectsAreFoundByTheirViewUntilTheRoomUnregistersThem()
    {
        var machine = CreateStartScene();
        // The factory and the registry share one GameObject with a PhotonView and are added before
        // the start, so the spawned player can be looked up by its view.
        var registryHost = new GameObject("ObjectFactory");
        registryHost.AddComponent<PhotonView>();
        registryHost.AddComponent<SYSALIN.Network.ObjectFactory>();
        registryHost.AddComponent<ObjectRegistry>();
        RunStartIntoTheGame(machine);

        var player = LocalPlayer.Instance;
        int viewId = player.photonView.ViewID;
        Assert.Same(player, ObjectRegistry.FindByPhotonView<LocalPlayer>(viewId));
        // An id 500 above the player's view id must not resolve to anything.
        Assert.Null(ObjectRegistry.FindByPhotonView(viewId + 500));

        // UNREGISTER_EVENT carrying the view id is sent reliably to all receivers, the local
        // client included. Two frames later the id must no longer resolve and the player must be
        // destroyed.
        PhotonNetwork.RaiseEvent(ClientNetwork.UNREGISTER_EVENT, viewId, new Photon.Realtime.RaiseEventOptions { Receivers = Photon.Realtime.ReceiverGroup.All }, ExitGames.Client.Photon.SendOptions.SendReliable);
        Engine.RunFrames(2);

        Assert.Null(ObjectRegistry.FindByPhotonView(viewId));
        // Unity's overloaded == reports a destroyed object as null even though the C# reference is
        // still held.
        Assert.True(player == null);
    }

    [Fact]
    public void J11TheProfileSavedOnQuitIsLoadedBackAtTheNextLoginAndAResetBlanksIt()
    {
        Engine.Reset();
        PlayerProfile.instance = null;
        // The stored profile is reset first, so the values seen after login can only come from
        // this test's save.
        PlayerProfileLoader.ResetProfile();
        new GameObject("PlayerProfileLoader").AddComponent<PlayerProfileLoader>();
        var profile = PlayerProfile.instance;
        profile.Profile.Tokens = 7;
        // XP added is only pending until claimed, so the claimed total is what the test expects
        // after login.
        profile.Profile.AddXp(40);
        profile.Profile.ClaimPendingXp();
        long xp = profile.Profile.Xp;

        // After OnQuit, Login(true) must build a new profile instance that carries the saved 7
        // tokens and the recorded XP.
        profile.OnQuit();
        PlayFabPlayerManager.Login(true);

        Assert.NotSame(profile, PlayerProfile.instance);
        Assert.Equal(7, PlayerProfile.PlayerData.Tokens);
        Assert.Equal(xp, PlayerProfile.PlayerData.Xp);

        // Resetting afterwards brings tokens back to 0.
        PlayerProfileLoader.ResetProfile();
        Assert.Equal(0, PlayerProfile.PlayerData.Tokens);
    }

    [Fact]
    public void J14ExperienceGivesTheRankAndTokensPaidToTheStatisticReachTheProfile()
    {
        Engine.Reset();
        PlayerProfile.instance = null;
        new GameObject("PlayerProfileLoader").AddComponent<PlayerProfileLoader>();
        var data = PlayerProfile.PlayerData;
        data.Tokens = 2;
        int rank = data.Rank;
        // One more than the gap to the next rank's threshold. For example, if
        // LevelToExperience(rank + 1) were 100 and Xp were 40, needed would be 61 and Xp would end
        // at 101.
        long needed = SYSALIN.Client.PlayerData.ExperienceFunctions.LevelToExperience(rank + 1) - data.Xp + 1;

        // AddXp only adds pending XP: the rank does not change until ClaimPendingXp, which must
        // raise it by exactly one.
        data.AddXp(needed);
        Assert.Equal(rank, data.Rank);
        data.ClaimPendingXp();
        Assert.Equal(rank + 1, data.Rank);

        // Incrementing the statistic by 5 through PlayFabAPIController, waited on synchronously,
        // must take the profile's tokens from 2 to 7.
        PlayFabAPIController.Instance.PlayerStatAdd(5, PlayFabAPIController.StatisticAction.Increment).Wait();
        Assert.Equal(7, data.Tokens);
        // GUIDUnion 123456 must not be an available metaquest on this fresh profile.
        Assert.False(PlayerProfile.instance.Metaquests.IsQuestAvailable(new GUIDUnion(123456)));
    }

    [Fact]
    public void J16APlayerOnTheProfilesBlockListIsBlockedInTheRoomUntilUnblocked()
    {
        Engine.Reset();
        PlayerProfile.instance = null;
        PlayerProfileLoader.ResetProfile();
        new GameObject("PlayerProfileLoader").AddComponent<PlayerProfileLoader>();
        Rooms.JoinOfflineRoom();
        Engine.RunFrames(2);
        // The remote player joins the offline room with a PlayFab id and a platform in its custom
        // properties; the block checks and the lookup by PlayFab id read these.
        var other = new Photon.Realtime.Player("Bob", 2, false);
        PhotonNetwork.CurrentRoom.AddPlayer(other);
        other.CustomProperties[ClientNetwork.PlayFabProperty] = "PF2";
        other.CustomProperties[ClientNetwork.PlatformProperty] = "Windows";
        new GameObject("Services").AddComponent<SYSALIN.Services>();
        Engine.RunFrames(10);
        var heard = new List<string>();
        // Each (id, blocked) update is recorded as text, so the exact order of block then unblock
        // can be compared at the end.
        PlayerProfile.BlockList.AddBlockUpdateListener((id, blocked) => heard.Add($"{id}:{blocked}"));
        try
        {
            Assert.False(PhotonUtil.IsPlayerBlocked(other).Result);

            PlayerProfile.BlockList.BlockPlayer(new BlockedPlayerEntry("PF2", default, default, "Bob", DateTime.UtcNow));
            Assert.True(PhotonUtil.IsPlayerBlocked(other).Result);
            // Lookup by PlayFab id must return the same Photon player object that was added.
            Assert.Same(other, PhotonUtil.GetPhotonPlayerFromPlayFabID("PF2"));

            // UnblockPlayer returns a task that is waited on here. Afterwards the listener must
            // have heard exactly PF2 blocked, then PF2 unblocked.
            PlayerProfile.BlockList.UnblockPlayer("PF2", default, default).Wait();
            Assert.False(PhotonUtil.IsPlayerBlocked(other).Result);
            Assert.Equal(new List<string> { "PF2:True", "PF2:False" }, heard);
        }
        finally
        {
            PlatformMC.Install(null);
        }
    }

    [Fact]
    public void J13SelectingALoadoutItemTellsItsListenersAndTheLoginShowsThePlayerToTheRoom()
    {
        Engine.Reset();
        PlayerProfile.instance = null;
        PlayerProfileLoader.ResetProfile();
        new GameObject("PlayerProfileLoader").AddComponent<PlayerProfileLoader>();
        var emotes = ScriptableObject.CreateInstance<EmoteContainer>();
        emotes.category = IUnlockableDataContainer.EUnlockCategory.Emote;
        var item = new GUIDUnion(4242);
        var heard = new List<GUIDUnion?>();
        // The third argument of OnNotification is the selected id, collected so the test can check
        // a single notification carrying item.
        PlayerProfile.Loadout.Events.OnNotification += (kind, category, selected) => heard.Add(selected);

        PlayerProfile.Loadout.SetLoadoutItemForContainer(emotes, item);
        Assert.Equal(new List<GUIDUnion?> { item }, heard);

        // Login(false), followed by two frames, must still publish the PlayFab id on the local
        // Photon player.
        PlayFabPlayerManager.Login(false);
        Engine.RunFrames(2);
        Assert.Equal(PlayerProfile.GetPlayFabID(), PhotonNetwork.LocalPlayer.CustomProperties[ClientNetwork.PlayFabProperty]);
    }

    [Fact]
    public void J17ARemotePlayersColourReachesThatPlayersCharacterOnly()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var other = new Photon.Realtime.Player("Bob", 2, false);
        PhotonNetwork.CurrentRoom.AddPlayer(other);
        var character = new GameObject("BobCharacter");
        character.SetActive(false);
        var custom = character.AddComponent<SYSALIN.Client.Player.PlayerCharacterCustomization>();
        custom.armRenderer = new GameObject("Arm").AddComponent<SkinnedMeshRenderer>();
        custom.SetPlayer(other);
        character.SetActive(true);
        Engine.RunFrames(2);
        var red = ScriptableObject.CreateInstance<ColorSchemeCosmetic>();
        red.name = "COLOR-RED";
        red.primary = Color.red;
        var blue = ScriptableObject.CreateInstance<ColorSchemeCosmetic>();
        blue.name = "COLOR-BLUE";
        blue.primary = Color.blue;
        // Both colours are registered in one ColorSchemeCosmeticContainer.
        var schemes = ScriptableObject.CreateInstance<ColorSchemeCosmeticContainer>();
        schemes.TryRegisterAsset(red);
        schemes.TryRegisterAsset(blue);

        // The local player picks blue and the other player red. The character bound to the other
        // player must show red, so the local choice must not reach it.
        PhotonNetwork.LocalPlayer.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { SYSALIN.Client.PlayerData.PlayerCustomizationKeys.PLAYER_COLOR, GUIDUnion.Parse(blue.name) } });
        other.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { SYSALIN.Client.PlayerData.PlayerCustomizationKeys.PLAYER_COLOR, GUIDUnion.Parse(red.name) } });
        Engine.RunFrames(2);

        var block = new MaterialPropertyBlock();
        custom.armRenderer.GetPropertyBlock(block);
        Assert.Equal(Color.red, block.GetColor(ColorSchemeCosmetic.PRIMARY_COLOR));
    }

    [Fact]
    public void J12TheProfileWrittenToTheCloudIsReadBack()
    {
        Engine.Reset();
        PlayerProfile.instance = null;
        PlayerProfileLoader.ResetProfile();
        new GameObject("PlayerProfileLoader").AddComponent<PlayerProfileLoader>();
        Engine.RunFrames(2);
        var profile = PlayerProfile.instance;
        profile.Profile.Tokens = 9;

        // Tokens 9 are written and two frames run, then GetProfile is polled for up to 100 frames.
        // The profile read back must carry 9 tokens and a non-null unlock section.
        SYSALIN.Cloud.CloudProfileWriter.WriteProfile(profile);
        Engine.RunFrames(2);
        var read = SYSALIN.Cloud.CloudProfileReader.GetProfile();
        for (int i = 0; i < 100 && !read.IsCompleted; i++)
        {
            Engine.RunFrame();
        }

        Assert.Equal(9, read.Result.Profile.Tokens);
        Assert.NotNull(read.Result.UnlockedItems);
    }

    [Fact]
    public void J15RewardsAreThoseOfTheGroupsWhosePlayerCountTheRoomMeets()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var few = new SYSALIN.Rewards.RewardModel();
        var many = new SYSALIN.Rewards.RewardModel();
        var configuration = ScriptableObject.CreateInstance<SYSALIN.Rewards.RewardConfiguration>();
        // Two groups split by player count: the first applies at 1 or fewer, the second above 1.
        configuration.Rewards.Add(new SYSALIN.Rewards.RewardGroup
        {
            scenarioCriteria = { new SYSALIN.Game.Scenarios.PlayerCountCriteria { type = SYSALIN.Game.Scenarios.ScenarioCriteria.MeasurementType.LessOrEqual, value = 1 } },
            rewards = new List<SYSALIN.Rewards.RewardModel> { few },
        });
        configuration.Rewards.Add(new SYSALIN.Rewards.RewardGroup
        {
            scenarioCriteria = { new SYSALIN.Game.Scenarios.PlayerCountCriteria { type = SYSALIN.Game.Scenarios.ScenarioCriteria.MeasurementType.Above, value = 1 } },
            rewards = new List<SYSALIN.Rewards.RewardModel> { many },
        });

        // The offline room holds only the local player, a count of 1, so only the first group's
        // reward is returned. A second player brings the count to 2, and only the second group's
        // reward is returned.
        Assert.Equal(new[] { few }, configuration.GetAllRewards());

        PhotonNetwork.CurrentRoom.AddPlayer(new Photon.Realtime.Player("Bob", 2, false));
        Assert.Equal(new[] { many }, configuration.GetAllRewards());
    }
}
