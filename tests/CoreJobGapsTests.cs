using System.Reflection;
using SYSALIN.Client;
using SYSALIN.Client.UI.Tally;
using SYSALIN.Game;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.GameLoopStateMachine.GameStates;
using SYSALIN.Profile;
using SYSALIN.Utils;
using Photon.Pun;
using UnityEngine.SceneManagement;
using UnityEngine;
using Xunit;

/// <summary>
/// SYSALIN core's jobs, each through the gap that stopped it, from its entry.
/// </summary>
[Collection("Engine")]
public class CoreJobGapsTests
{
    /// <summary>The start scene as CoreStartJobsTests builds it, run into the game.</summary>
    static GameStateMachine StartIntoTheGame()
    {
        var tests = typeof(CoreStartJobsTests);
        var machine = (GameStateMachine)tests.GetMethod("CreateStartScene", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        machine.GetState<GSEndSession>().tallyScene = new SceneLoaderDefinition { sceneName = "Tally", buildIndex = 5 };
        Engine.RunFrames(120);
        return machine;
    }

    /// <summary>
    /// Job 5: the tally screen's Finish button ends the finished game and goes to the lobby.
    /// </summary>
    [Fact]
    public void J05FinishOnTheTallyScreenEndsTheGameAndGoesToTheLobby()
    {
        var machine = StartIntoTheGame();
        var session = ClientState.GameSession;
        Opsive.Shared.Events.EventHandler.ExecuteEvent(GameplaySettings.Instance.EVENTGROUPRECORDCHANGED, ClientGameState.Failure);
        Engine.RunFrames(2);
        machine.GetState<GSEndSession>().LoadTallyScreen();
        Engine.RunFrames(5);
        Assert.True(machine.IsInState<GSEndTallyScreen>());
        Assert.Same(session, ClientState.GameSession);

        new GameObject("TallyMenu").AddComponent<TallyMenu>().OnFinishClicked();

        Assert.True(machine.IsInState<GameStateCaptainLobby>());
        Assert.True(session.IsEnding);
        Assert.Null(ClientState.GameSession);
    }

    /// <summary>
    /// Jobs 7 and 8: in the game scene the debug menu offers its perk page under its name, and the
    /// page's button gives and takes the mercenary perk that the perk assets list.
    /// </summary>
    [Fact]
    public void J08ThePerkPageOfTheDebugMenuTogglesTheMercenaryPerk()
    {
        Engine.Reset();
        var mercenary = ScriptableObject.CreateInstance<Gameplay.Perks.PerkBuff>();
        mercenary.name = "PERK-MERCENARY";
        ResourceAssets.PerkBuffContainer.Instance = ScriptableObject.CreateInstance<ResourceAssets.PerkBuffContainer>();
        ResourceAssets.PerkBuffContainer.Instance.TryRegisterAsset(mercenary);
        new GameObject("GameStateMachine").AddComponent<GameStateMachine>();
        new GameObject("InputManager").AddComponent<InputManager>();
        var menu = new GameObject("DebugMenu").AddComponent<SYSALIN.DebugMenu>();
        menu._toggleInGameMenu = new UnityEngine.InputSystem.InputAction("ToggleInGameMenu");
        menu._debugInputActions = new SYSALIN.DebugInputActions();
        foreach (var field in typeof(SYSALIN.DebugInputActions).GetFields())
        {
            if (field.FieldType == typeof(UnityEngine.InputSystem.InputAction))
            {
                field.SetValue(menu._debugInputActions, new UnityEngine.InputSystem.InputAction(field.Name));
            }
        }
        Engine.RunFrame();
        menu._toggleInGameMenu.Trigger(1f);

        UnityEngine.Input.ClickGUI("Player Perks");
        Engine.RunFrame();
        UnityEngine.Input.ClickGUI("Enable  Mercenary Perk (all weapons offhand)");
        Engine.RunFrame();
        Assert.True(SYSALIN.PlayerStateService.Get.HasPerk(SYSALIN.PerkBuffs.PerkMercenary));

        UnityEngine.Input.ClickGUI("Disable  Mercenary Perk (all weapons offhand)");
        Engine.RunFrame();
        Assert.False(SYSALIN.PlayerStateService.Get.HasPerk(SYSALIN.PerkBuffs.PerkMercenary));
    }

    /// <summary>The profile loader of the start scene, run until the account's cloud profile took over.</summary>
    static PlayerProfile SignIn()
    {
        Engine.Reset();
        PlayerProfile.instance = null;
        PlayFab.PlayFabClientAPI.ForgetAllCredentials();
        new GameObject("PlayerProfileLoader").AddComponent<PlayerProfileLoader>();
        for (int i = 0; i < 100 && !(PlayerProfile.instance is SYSALIN.Cloud.CloudLocalProfile); i++)
        {
            Engine.RunFrame();
        }
        return PlayerProfile.instance;
    }

    /// <summary>
    /// Job 11: once signed in, a reload reads the cloud profile that is current back.
    /// </summary>
    [Fact]
    public void J11ReloadAfterSignInReadsTheCloudProfileBack()
    {
        var profile = SignIn();
        Assert.IsType<SYSALIN.Cloud.CloudLocalProfile>(profile);
        PlayerProfile.PlayerData.Tokens = 4;
        profile.OnQuit();
        Engine.RunFrames(2);

        PlayerProfileLoader.Reload();
        Engine.RunFrames(5);

        Assert.Same(profile, PlayerProfile.instance);
        Assert.Equal(4, PlayerProfile.PlayerData.Tokens);
    }

    /// <summary>
    /// Job 11: a save that can't be read leaves that section at its defaults; the login goes on.
    /// </summary>
    [Fact]
    public void J11ACorruptSaveLoadsTheDefaults()
    {
        Engine.Reset();
        PlayerProfileLoader.ResetProfile();
        PlayerPrefs.SetString("_SAVE_playerProfileData", "{ not json");

        PlayFabPlayerManager.Login(true);

        Assert.Equal(0, PlayerProfile.PlayerData.Tokens);
    }

    /// <summary>
    /// Job 12: the cloud profile, read back, carries the level its experience gives.
    /// </summary>
    [Fact]
    public void J12TheCloudProfileTakesItsLevelFromItsExperience()
    {
        var cloud = (SYSALIN.Cloud.CloudLocalProfile)SignIn();
        PlayerProfile.PlayerData.AddXp(5000);
        PlayerProfile.PlayerData.ClaimPendingXp();

        PlayerProfileLoader.Reload();
        Engine.RunFrames(30);

        Assert.Equal(PlayerProfile.PlayerData.Rank, cloud.Level);
        Assert.NotEqual(0, cloud.Level);
    }

    /// <summary>
    /// Job 16: booted from the boot scene, a signed-in host's own room is not blocked for it; a
    /// player in it is blocked only while on the profile's block list.
    /// </summary>
    [Fact]
    public void J16BootedAndSignedInTheHostsRoomIsOpenAndABlockedPlayerIsBlocked()
    {
        Engine.Reset();
        PlayerProfile.instance = null;
        PlayerProfileLoader.ResetProfile();
        SYSALIN.Services.IsInitialized = false;
        SceneManager.RegisterBuildScene(0, "Boot", () => new GameObject("Services").AddComponent<SYSALIN.Services>());
        SceneManager.RegisterBuildScene(1, "Main", () =>
        {
            new GameObject("PhotonConnector").AddComponent<PhotonConnector>();
            new GameObject("PlayerProfileLoader").AddComponent<PlayerProfileLoader>();
        });
        SceneManager.LoadScene(0);
        Engine.RunFrames(30);
        PhotonNetwork.CreateRoom("Hosted", new Photon.Realtime.RoomOptions());
        Engine.RunFrames(5);
        var other = new Photon.Realtime.Player("Bob", 2, false);
        PhotonNetwork.CurrentRoom.AddPlayer(other);
        other.CustomProperties[ClientNetwork.PlayFabProperty] = "PF2";
        other.CustomProperties[ClientNetwork.PlatformProperty] = "Windows";

        Assert.False(PhotonUtil.IsHostBlocked(PhotonNetwork.CurrentRoom).Result);
        Assert.False(PhotonUtil.IsPlayerBlocked(other).Result);
        PlayerProfile.BlockList.BlockPlayer(new BlockedPlayerEntry("PF2", default, default, "Bob", System.DateTime.UtcNow));
        Assert.True(PhotonUtil.IsPlayerBlocked(other).Result);
    }

    /// <summary>
    /// Job 17: an NPC whose presets name no colour scheme or pattern starts with the colours it has.
    /// </summary>
    [Fact]
    public void J17AnNpcWithoutPresetsStarts()
    {
        Engine.Reset();
        var errors = new System.Collections.Generic.List<System.Exception>();
        Engine.ExceptionReported += errors.Add;
        var npc = new GameObject("Grunt").AddComponent<SYSALIN.Client.Player.NPCCharacterCustomization>();
        npc.colorSchemePreset = new ResourceAssets.ColorSchemeCosmeticRef();
        npc.patternPreset = new ResourceAssets.ArmorPatternCosmeticRef();
        npc.helmet = new ResourceAssets.HelmetCosmeticRef();
        npc.shoulder = new ResourceAssets.ShoulderCosmeticRef();
        npc.chest = new ResourceAssets.ChestCosmeticRef();
        npc.suit = new ResourceAssets.SuitCosmeticRef();
        Engine.RunFrame();
        Engine.ExceptionReported -= errors.Add;
        Assert.Empty(errors);
    }

    /// <summary>
    /// Job 26: taking a turret seat switches the gunner screen on.
    /// </summary>
    [Fact]
    public void J26TakingATurretSeatSwitchesTheGunnerScreenOn()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var screen = new GameObject("WeaponControlScreen").AddComponent<SYSALIN.Client.Player.HUD.HUD_WeaponControlScreen>();
        var module = new GameObject("Turret").AddComponent<Gameplay.CompositeWeapons.CompositeWeaponModule>();
        var seat = new GameObject("TurretSeat");
        seat.transform.SetParent(module.transform);
        seat.AddComponent<PhotonView>().OwnershipTransfer = OwnershipOption.Request;
        var chair = seat.AddComponent<TurretChair>();
        chair._playerCarryableCarrier = seat.AddComponent<Gameplay.Carryables.Carrier>();
        chair.Module = module;
        module.Chair = chair;
        Engine.RunFrames(1);

        chair.TrySitInChair();

        Assert.True(screen.IsActive);
    }

    /// <summary>
    /// Job 31: a local player with no ship of its own runs its EVA steps without faults and
    /// keeps its health.
    /// </summary>
    [Fact]
    public void J31WithoutAShipTheEvaStepsLeaveThePlayerAlone()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var playerObject = new GameObject("LocalPlayer");
        playerObject.AddComponent<PhotonView>();
        var hud = new GameObject("Hud").AddComponent<SYSALIN.Game.Player.LocalPlayerHudReference>();
        hud.OxygenCanvasParent = hud.gameObject.AddComponent<Canvas>();
        var player = playerObject.AddComponent<SYSALIN.Game.Player.LocalPlayer>();
        player._hudReference = hud;
        player.MyHealth = 100;
        playerObject.AddComponent<SYSALIN.Client.Player.Interactions.EvaHandler>();
        Engine.RunFrame();
        var errors = new System.Collections.Generic.List<System.Exception>();
        Engine.ExceptionReported += errors.Add;

        Engine.RunFrames(30);
        Engine.ExceptionReported -= errors.Add;

        Assert.Empty(errors);
        Assert.Equal(100, player.MyHealth);
    }

    /// <summary>Runs the action and hands back every exception a script raised meanwhile.</summary>
    static System.Collections.Generic.List<System.Exception> Faults(System.Action action)
    {
        var errors = new System.Collections.Generic.List<System.Exception>();
        Engine.ExceptionReported += errors.Add;
        try
        {
            action();
        }
        finally
        {
            Engine.ExceptionReported -= errors.Add;
        }
        return errors;
    }

    /// <summary>
    /// Job 19: in game, the room's unregister event for an object passes the spawn system by;
    /// leaving, the local player is destroyed without faults.
    /// </summary>
    [Fact]
    public void J19TheUnregisterEventAndTheLocalPlayersEndPassWithoutFaults()
    {
        StartIntoTheGame();
        var player = Object.FindObjectOfType<SYSALIN.Game.Player.LocalPlayer>();
        player.transform.SetParent(null);

        Assert.Empty(Faults(() =>
        {
            PhotonNetwork.RaiseEvent(ClientNetwork.UNREGISTER_EVENT, 123456, new Photon.Realtime.RaiseEventOptions { Receivers = Photon.Realtime.ReceiverGroup.All }, ExitGames.Client.Photon.SendOptions.SendReliable);
            Engine.RunFrames(2);
            Object.Destroy(player.gameObject);
            Engine.RunFrames(2);
        }));
    }

    /// <summary>
    /// Job 24: the terminal's power switch turns its module on, and a second flip turns it off.
    /// </summary>
    [Fact]
    public void J24TheSecondFlipOfAModulesSwitchTurnsItOff()
    {
        Engine.Reset();
        var terminal = (SYSALIN.Client.Ship.Modules.Mediators.TerminalModuleMediator)typeof(CoreLateJobsTests)
            .GetMethod("PoweredTerminal", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

        terminal.powerSwitch.StartClick();
        terminal.powerSwitch.EndClick();
        Assert.True(terminal.Module.IsOn);
        Engine.RunFrames(60);
        terminal.powerSwitch.StartClick();
        terminal.powerSwitch.EndClick();

        Assert.False(terminal.Module.IsOn);
        Assert.False(terminal.powerSwitch.OnState);
    }

    /// <summary>
    /// Job 21: each frame the button nearest the player's view ray is highlighted, and only the
    /// interact input clicks it; turning while it is held keeps it, turning after its release
    /// picks the one now ahead, and looking away from both leaves none highlighted, so the input
    /// clicks nothing.
    /// </summary>
    [Fact]
    public void J21TheHighlightFollowsTheButtonTheViewRayIsNearest()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        new GameObject("Gameplay").AddComponent<SYSALIN.Game.GameplayManager>();
        var shipObject = new GameObject("Ship");
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<SYSALIN.Space.PlayerControlledShip>();
        var playerObject = new GameObject("LocalPlayer");
        playerObject.SetActive(false);
        playerObject.transform.SetParent(ship.transform);
        playerObject.AddComponent<PhotonView>();
        playerObject.AddComponent<Opsive.Shared.Game.Character>();
        var locomotion = playerObject.AddComponent<CustomCharacterLocomotion>();
        playerObject.AddComponent<SYSALIN.Game.Player.PlayerParameters>();
        var player = playerObject.AddComponent<SYSALIN.Game.Player.LocalPlayer>();
        player.Locomotion = locomotion;
        playerObject.SetActive(true);
        var interactInput = new UnityEngine.InputSystem.InputAction("Interact");
        interactInput.Enable();
        var interact = new EnvironmentInteract { interactAction = UnityEngine.InputSystem.InputActionReference.Create(interactInput) };
        locomotion.Abilities = new Opsive.UltimateCharacterController.Character.Abilities.Ability[] { interact };
        var camera = new GameObject("MainCamera") { tag = "MainCamera" }.AddComponent<Camera>();
        var ahead = new GameObject("Ahead").AddComponent<SYSALIN.Client.Ship.Interactions.ClickerInteractable>();
        ahead.transform.position = new Vector3(0f, 0f, 2.5f);
        var aside = new GameObject("Aside").AddComponent<SYSALIN.Client.Ship.Interactions.ClickerInteractable>();
        aside.transform.position = new Vector3(0.8f, 0f, 1f);
        var clicks = new System.Collections.Generic.List<string>();
        foreach (var button in new[] { ahead, aside })
        {
            button.isClickable = true;
            button.interactionBehaviour = button.gameObject.AddComponent<SYSALIN.Client.Ship.Interactions.InteractionBehaviour>();
            button.ClickStarted += () => clicks.Add(button.name);
            ship.interactionPointsList.Add(button);
        }
        new GameObject("Raycaster").AddComponent<SYSALIN.Client.PlayerRaycastUpdater>().Player = player;

        Engine.RunFrames(6);
        Assert.Same(ahead, interact.currentInteractable);
        Assert.True(interact.IsActive);
        Assert.Empty(clicks);
        interactInput.Press();
        Assert.Equal(new[] { "Ahead" }, clicks);

        camera.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        Engine.RunFrames(2);
        Assert.Same(ahead, interact.currentInteractable);
        interactInput.Release();
        Engine.RunFrames(2);
        Assert.Same(aside, interact.currentInteractable);
        Assert.False(ahead.Activated);

        camera.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        Engine.RunFrames(2);
        Assert.Null(interact.currentInteractable);
        Assert.False(aside.Activated);
        interactInput.Press();
        interactInput.Release();
        Assert.Single(clicks);
    }

    /// <summary>
    /// Job 23: the airlock's switch brings it to the ship's pressure (here 70 %); its lock switch
    /// locks the doors, so the outer button is refused, and a second flip unlocks them, so the
    /// outer button, pressed with no local player about, opens the outer door.
    /// </summary>
    [Fact]
    public void J23TheAirlockTakesTheShipsPressureAndItsOuterButtonNeedsNoPlayer()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var airlockObject = new GameObject("Airlock");
        airlockObject.SetActive(false);
        airlockObject.AddComponent<PhotonView>();
        airlockObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.AirlockController>();
        var airlock = airlockObject.AddComponent<SYSALIN.Client.Ship.Airlock>();
        foreach (var type in new[] { SYSALIN.Ship.Hull.AirlockDoorType.Interior, SYSALIN.Ship.Hull.AirlockDoorType.Exterior })
        {
            var door = new GameObject(type.ToString()).AddComponent<SYSALIN.Ship.Hull.AirlockDoor>();
            door.airlockDoorType = type;
            door.transform.SetParent(airlockObject.transform);
        }
        airlock.airlockAtmospherePoint = new GameObject("AirlockAir").AddComponent<Gameplay.Atmosphere.RoomPoint>();
        airlock.shipAtmospherePoint = new GameObject("ShipAir").AddComponent<Gameplay.Atmosphere.RoomPoint>();
        airlock.shipAtmospherePoint.Atmosphere.pressure = 0.7f * Gameplay.Atmosphere.Atmosphere.MAX_PRESSURE;
        var panel = new GameObject("Panel").AddComponent<SYSALIN.Client.Ship.AirlockButtonPanel>();
        panel.toggleInnerDoorButton = new GameObject("Inner").AddComponent<SYSALIN.Client.Ship.Interactions.ClickerInteractable>();
        panel.toggleOuterDoorButton = new GameObject("Outer").AddComponent<SYSALIN.Client.Ship.Interactions.ClickerInteractable>();
        panel.pressurizationSwitch = new GameObject("Pressurize").AddComponent<SYSALIN.Client.Ship.Interactions.SwitchClicker>();
        panel.doorLockSwitch = new GameObject("Lock").AddComponent<SYSALIN.Client.Ship.Interactions.SwitchClicker>();
        airlock.buttonPanels = new[] { panel };
        airlockObject.SetActive(true);
        Engine.RunFrames(1);

        panel.pressurizationSwitch.StartClick();
        Engine.RunFrames(220);

        Assert.False(airlock.IsPressurizing);
        Assert.Equal(0.7f, airlock.Pressure, 2);

        panel.doorLockSwitch.StartClick();
        panel.toggleOuterDoorButton.StartClick();
        Assert.False(airlock.IsExteriorDoorOpen());
        Engine.RunFrames(60);
        panel.doorLockSwitch.StartClick();
        Assert.Empty(Faults(() => panel.toggleOuterDoorButton.StartClick()));
        Assert.True(airlock.IsExteriorDoorOpen());
    }

    /// <summary>
    /// Job 37: a loot station fills its sockets from its loot table when it starts; taking the
    /// item out opens the socket's animation.
    /// </summary>
    [Fact]
    public void J37ALootStationPutsItsRolledLootIntoItsSockets()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var prefab = new GameObject("CRATE-LOOT");
        prefab.SetActive(false);
        prefab.AddComponent<PhotonView>();
        var crate = prefab.AddComponent<SYSALIN.Objects.CarryableObject>();
        ((DefaultPool)PhotonNetwork.PrefabPool).ResourceCache[prefab.name] = prefab;
        ScriptableObject.CreateInstance<ResourceAssets.CarryableContainer>().TryRegisterAsset(crate);
        var table = ScriptableObject.CreateInstance<Gameplay.Loot.LootTable>();
        table.Loot = new System.Collections.Generic.List<Gameplay.Loot.LootTableEntry>
        {
            new Gameplay.Loot.LootTableEntry { ItemRef = new CraftableItemRef { guid = GUIDUnion.Parse(prefab.name) }, Amount = 1 },
        };
        var stationObject = new GameObject("LootStation");
        stationObject.SetActive(false);
        stationObject.AddComponent<PhotonView>();
        var station = stationObject.AddComponent<SYSALIN.Server.Game.Loot.MultiLootStation>();
        station.lootTable = table;
        station.itemSockets = new System.Collections.Generic.List<SYSALIN.Ship.Hull.CarryablesSocket>();
        for (int i = 0; i < 2; i++)
        {
            var socketObject = new GameObject("Socket" + i);
            socketObject.transform.SetParent(stationObject.transform);
            var socket = socketObject.AddComponent<SYSALIN.Ship.Hull.CarryablesSocket>();
            socket._carrier = socketObject.AddComponent<Gameplay.Carryables.Carrier>();
            station.itemSockets.Add(socket);
        }
        var lid = station.itemSockets[0].gameObject.AddComponent<SYSALIN.Client.Ship.Interactions.Animation.CarryableSocketAnimator>();
        lid.socket = station.itemSockets[0];
        lid.animators = new Animator[0];

        stationObject.SetActive(true);
        Engine.RunFrames(3);
        Assert.NotNull(station.itemSockets[0].Payload);
        Assert.Null(station.itemSockets[1].Payload);

        station.itemSockets[0].TryReleaseCarryable();
        Engine.RunFrames(2);
        Assert.Null(station.itemSockets[0].Payload);
        Assert.Equal(1f, lid._currentNormalizedTime);
    }

    /// <summary>
    /// Job 17: a listed helmet set on a character replaces its helmet mesh.
    /// </summary>
    [Fact]
    public void J17ASetHelmetReplacesTheCharactersHelmetMesh()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var character = new GameObject("Character");
        character.SetActive(false);
        character.AddComponent<PhotonView>();
        var custom = character.AddComponent<SYSALIN.Client.Player.PlayerCharacterCustomization>();
        custom.armRenderer = new GameObject("Arm").AddComponent<SkinnedMeshRenderer>();
        custom.helmetRenderer = new GameObject("Helmet").AddComponent<SkinnedMeshRenderer>();
        custom.SetPlayer(PhotonNetwork.LocalPlayer);
        character.SetActive(true);
        Engine.RunFrames(2);
        var helmet = ScriptableObject.CreateInstance<HelmetCosmetic>();
        helmet.name = "HELMET-VISOR";
        helmet.mesh = new Mesh();
        var helmets = ScriptableObject.CreateInstance<ResourceAssets.HelmetCosmeticContainer>();
        helmets.TryRegisterAsset(helmet);

        custom.SetItem(helmets.Get(GUIDUnion.Parse(helmet.name)), helmets);

        Assert.Same(helmet.mesh, custom.helmetRenderer.sharedMesh);
    }
}
