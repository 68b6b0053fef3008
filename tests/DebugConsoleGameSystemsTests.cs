/*
 * Builds small scenes for the ship, the local player and the sector, types debug console lines
 * through ExecuteCommand, and checks the game state each command changes. Every test begins with
 * Engine.Reset and an offline room, so the networked components the commands reach exist and no
 * state carries over from earlier tests. Objects are built inactive, wired up, and only then
 * activated, so their start-up code sees complete references. MakeLocalPlayer is shared by the
 * void jump, damage and spawn tests. It runs one frame so the player's components finish starting
 * before any command runs.
 */
using Gameplay.Ship.VoidJump;
using Photon.Pun;
using Gameplay.Power;
using Gameplay.Utilities;
using ResourceAssets;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Client.Ship.Views;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using UnityEngine;
using Xunit;
using Console = IngameDebugConsole.DebugLogConsole;

/// <summary>
/// DebugInput's console commands that reach the game's own systems: the void jump commands
/// drive the ship's VoidJumpSystem, the damage commands the player's CustomCharacterHealth,
/// charge_all_boosters the ship's thruster boosters, launcher_fire the ship's payload launch
/// system, and spawn puts the object into the sector the game is in.
/// </summary>
[Collection("Engine")]
public class DebugConsoleGameSystemsTests
{
    /// <summary>
    /// The local player as the character prefab holds it, with its health attribute.
    /// </summary>
    static SYSALIN.Game.Player.LocalPlayer MakeLocalPlayer()
    {
        // The character stays inactive while its components are added and wired, so none of them
        // wakes before all references are set.
        var character = new GameObject("Player");
        character.SetActive(false);
        character.AddComponent<PhotonView>();
        var locomotion = character.AddComponent<CustomCharacterLocomotion>();
        character.AddComponent<SYSALIN.Game.Player.PlayerParameters>();
        character.AddComponent<Opsive.UltimateCharacterController.Inventory.Inventory>();
        character.AddComponent<Opsive.Shared.Input.PlayerInput>();
        // The Animator goes on a child named Model rather than on the character root.
        new GameObject("Model").AddComponent<Animator>().transform.SetParent(character.transform);
        // A single Health attribute of 100 sets the starting HP that the damage test counts down
        // from: 100 - 25 = 75, then 75 - 30 = 45.
        character.AddComponent<Opsive.UltimateCharacterController.Traits.AttributeManager>().Attributes =
            new[] { new Opsive.UltimateCharacterController.Traits.Attribute("Health", 100) };
        var health = character.AddComponent<CustomCharacterHealth>();
        // The health component is given a fresh DefenseType asset rather than none.
        health.DefenseType = ScriptableObject.CreateInstance<SYSALIN.Client.Combat.DefenseType>();
        var player = character.AddComponent<SYSALIN.Game.Player.LocalPlayer>();
        // LocalPlayer's Locomotion and characterHealth are set by hand to the components on the
        // same object, so the tests reach health through the player.
        player.Locomotion = locomotion;
        player.characterHealth = health;
        character.SetActive(true);
        // One frame lets the activated components run their start-up before any console command
        // touches them.
        Engine.RunFrames(1);
        return player;
    }

    [Fact]
    public void VoidJumpCommandsDriveTheShipsJumpSystem()
    {
        // Resetting the engine and joining an offline room keeps the static state and the
        // networked objects of each test apart.
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var shipObject = new GameObject("Ship");
        shipObject.SetActive(false);
        // The ship's view gets its own fixed ID, different from the IDs the other tests in this
        // file use.
        shipObject.AddComponent<PhotonView>().ViewID = 3601;
        shipObject.AddComponent<PlayerControlledShip>();
        var jumpSystem = shipObject.AddComponent<VoidJumpSystem>();
        // The jump system's photonView is pointed at the ship's view explicitly.
        jumpSystem.photonView = shipObject.GetComponent<PhotonView>();
        var driveObject = new GameObject("VoidDrive");
        driveObject.SetActive(false);
        driveObject.transform.SetParent(shipObject.transform);
        var drive = driveObject.AddComponent<VoidDriveModule>();
        // VoidJumpCapable starts at 0, so the 99 checked at the end can only come from
        // voidjump_enable_playership.
        drive.VoidJumpCapable = new Gameplay.Utilities.ModifiableInt(0);
        shipObject.SetActive(true);
        // A fresh session starts with an empty route. The test fills it with a starting sector at
        // index 0 and a destination at index 1.
        GameSessionDataManager.ActiveSession = new GameSessionDataManager.SessionData();
        var route = GameSessionDataManager.ActiveSession.Route.SectorCollection;
        // The same expression sets FromSector and adds that sector to the route.
        route.Sectors.Add(jumpSystem.FromSector = new GameSessionSector("Here", 0));
        var star = new GameObject("Star");
        star.AddComponent<PhotonView>();
        // The destination's mainObject is an OrbitObject on a networked Star object.
        route.Sectors.Add(new GameSessionSector("Destination", 1) { mainObject = star.AddComponent<OrbitObject>() });
        // Each real sector gets a void twin with the same index, SectorType.Void, and the name
        // "Void " plus its own name, so both indexes 0 and 1 have one.
        foreach (var sector in route.Sectors)
        {
            route.VoidSectors.Add(new GameSessionSector("Void " + sector.SectorName, sector.SectorIndex) { SectorType = SectorTypes.Void });
        }
        MakeLocalPlayer();
        var played = new System.Collections.Generic.List<VoidJumpFeedbacks.Feedback>();
        // FeedbackPlayed is a static event, so the handler is removed again before the recorded
        // list is checked.
        VoidJumpFeedbacks.FeedbackPlayed += played.Add;

        // voidjump_to is given the sector's name, and Destination's index, 1, becomes the route's
        // DestinationSectorIndex.
        Assert.True(Console.ExecuteCommand("voidjump_to Destination"));
        Assert.Equal(1, GameSessionDataManager.ActiveSession.Route.DestinationSectorIndex);
        Assert.True(Console.ExecuteCommand("impulse_jump"));
        // Two step transitions after impulse_jump leave the system in VoidJumpSpinningUp.
        Assert.True(Console.ExecuteCommand("VoidJumpTransitionToNextStep"));
        Assert.True(Console.ExecuteCommand("VoidJumpTransitionToNextStep"));
        Assert.IsType<VoidJumpSpinningUp>(jumpSystem.ActiveState);
        // set_escape_vector moves the spinning-up state on to VoidJumpTravellingUnstable.
        Assert.True(Console.ExecuteCommand("set_escape_vector"));
        Assert.IsType<VoidJumpTravellingUnstable>(jumpSystem.ActiveState);
        Assert.True(Console.ExecuteCommand("VoidJumpEffectsForTransitionIntoTravelling"));
        VoidJumpFeedbacks.FeedbackPlayed -= played.Add;
        // Across the whole sequence exactly two feedbacks are recorded, PrepareForFarJump and then
        // Engage, in that order.
        Assert.Equal(new[] { VoidJumpFeedbacks.Feedback.PrepareForFarJump, VoidJumpFeedbacks.Feedback.Engage }, played);
        Assert.True(Console.ExecuteCommand("voidjump_enable_playership"));
        Assert.Equal(99, drive.VoidJumpCapable.Value);
    }

    [Fact]
    public void DamageAndHealCommandsChangeThePlayersHealth()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // Starts from the 100 HP the shared player builder gives.
        var health = MakeLocalPlayer().characterHealth;

        // damage_player takes the amount as its only argument: 100 - 25 = 75.
        Assert.True(Console.ExecuteCommand("damage_player 25"));
        Assert.Equal(75f, health.HP);
        // damage_player_type takes the amount and then the damage type's name: 75 - 30 = 45.
        Assert.True(Console.ExecuteCommand("damage_player_type 30 DamageTypeLowtech"));
        Assert.Equal(45f, health.HP);
        // heal_player with no argument restores the full 100.
        Assert.True(Console.ExecuteCommand("heal_player"));
        Assert.Equal(100f, health.HP);
        // Damage equal to full health leaves the player dead.
        Assert.True(Console.ExecuteCommand("damage_player 100"));
        Assert.True(health.IsDead);
    }

    [Fact]
    public void SpawnPutsTheRegisteredObjectIntoTheCurrentSector()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // The sector entered here is the one the spawned object must land in, and it is left again
        // at the end.
        var here = new GameSessionSector("Here", 0);
        SectorController.EnterSector(here);
        new GameObject("SectorConnection").AddComponent<SectorConnection>();
        var prefab = new GameObject("Drone");
        // The prefab is inactive and carries a PhotonView, like a networked space object.
        prefab.SetActive(false);
        prefab.AddComponent<PhotonView>();
        // The Drone prefab is registered with a CloneStarObjectContainer, and the spawn command is
        // then given the prefab's name.
        Assert.True(ScriptableObject.CreateInstance<CloneStarObjectContainer>().TryRegisterAsset(prefab.AddComponent<OrbitObject>()));
        // The player stands at (4, 0, 2), the exact position the spawned object is expected at.
        MakeLocalPlayer().transform.position = new Vector3(4, 0, 2);

        Assert.True(Console.ExecuteCommand("spawn Drone"));

        // Exactly one space object is in the sector, and its name only starts with Drone because a
        // Unity clone can carry a suffix.
        var spawned = Assert.Single(here.SpaceObjects);
        Assert.StartsWith("Drone", spawned.name);
        Assert.Equal(new Vector3(4, 0, 2), spawned.transform.position);
        // Leaving the sector keeps the static sector state from reaching other tests.
        SectorController.ExitSector();
    }

    [Fact]
    public void ChargeAllBoostersChargesTheShipsPoweredBoosters()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        new GameObject("SectorPhysicsManager").AddComponent<SectorPhysicsManager>();
        var ship = new GameObject("PlayerShip");
        // The ship stays inactive until the booster and its parts are attached under it.
        ship.SetActive(false);
        ship.AddComponent<PhotonView>().ViewID = 3602;
        ship.AddComponent<PlayerControlledShip>();
        var controller = new GameObject("Boosters");
        controller.transform.SetParent(ship.transform);
        controller.AddComponent<PhotonView>().ViewID = 3603;
        controller.AddComponent<ThrusterBoosterController>();
        var boosterObject = new GameObject("Booster");
        boosterObject.transform.SetParent(controller.transform);
        var booster = boosterObject.AddComponent<ThrusterBooster>();
        // The booster's power drain, lever and diode all sit on its own object.
        booster.localPowerDrain = boosterObject.AddComponent<PowerDrain>();
        booster.Lever = boosterObject.AddComponent<Lever>();
        booster.Diode = boosterObject.AddComponent<Diode>();
        ship.SetActive(true);
        // Two frames let the ship and the booster controller start up before the power network is
        // built.
        Engine.RunFrames(2);
        // Power runs from the reactor, which provides 10, into the system, through the conduit,
        // and on to the booster's drain.
        var system = new GameObject("PowerSystem").AddComponent<PowerSystem>();
        var provider = new GameObject("Reactor").AddComponent<PowerProvider>();
        provider.PowerProvided = new ModifiableInt(10);
        provider.ConnectToSystem(system);
        var conduit = new GameObject("Conduit").AddComponent<PowerPropagator>();
        conduit.ConnectToPowerSystem(system);
        booster.localPowerDrain.ConnectToPowerSystem(conduit);
        // Both the system and the booster's drain are switched on, and one frame lets that take
        // effect.
        system.RequestPowerChange(true);
        booster.localPowerDrain.RequestSetPowerState(true);
        Engine.RunFrames(1);

        Assert.True(Console.ExecuteCommand("charge_all_boosters"));

        // charge_all_boosters has to bring this powered booster to Charged.
        Assert.Equal(ThrusterBoosterState.Charged, booster.State);
    }

    [Fact]
    public void LauncherFireLaunchesTheLoadedPayloadThroughTheShipsLaunchSystem()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        new GameObject("SectorPhysicsManager").AddComponent<SectorPhysicsManager>();
        var ship = new GameObject("PlayerShip");
        ship.AddComponent<PhotonView>().ViewID = 3604;
        ship.AddComponent<PlayerControlledShip>();
        // The launch system sits on the ship, and one frame passes before the launcher is built
        // under it.
        ship.AddComponent<ShipPayloadLaunchSystem>();
        Engine.RunFrames(1);
        var launcherObject = new GameObject("Launcher");
        // The launcher stays inactive until its loader, socket and power drain are wired.
        launcherObject.SetActive(false);
        launcherObject.transform.SetParent(ship.transform);
        launcherObject.AddComponent<PhotonView>().ViewID = 3605;
        var loaderObject = new GameObject("Loader");
        loaderObject.transform.SetParent(launcherObject.transform);
        // The loader holds one socket, with a Carrier on the same object, handed over through a
        // socket provider.
        var socket = loaderObject.AddComponent<SYSALIN.Ship.Hull.CarryablesSocket>();
        socket._carrier = loaderObject.AddComponent<Gameplay.Carryables.Carrier>();
        var provider = loaderObject.AddComponent<CarryablesSocketProvider>();
        provider.Sockets = new System.Collections.Generic.List<SYSALIN.Ship.Hull.CarryablesSocket> { socket };
        var loader = loaderObject.AddComponent<SYSALIN.Ship.Modules.PayloadLauncher.PayloadLauncherLoader>();
        loader.socketProvider = provider;
        // The socket's end point is a child of the launcher, and socketTravelTime is 0.2 seconds.
        loader.socketEndLocalLocation = new GameObject("End").transform;
        loader.socketEndLocalLocation.SetParent(launcherObject.transform);
        loader.socketTravelTime = 0.2f;
        // Both payload events are created up front.
        loader.OnPayloadAdded = new UnityEngine.Events.UnityEvent<SYSALIN.Objects.CarryableObject>();
        loader.OnPayloadRemoved = new UnityEngine.Events.UnityEvent<SYSALIN.Objects.CarryableObject>();
        var launcher = launcherObject.AddComponent<SYSALIN.Ship.Modules.PayloadLauncher.PayloadLauncherModule>();
        launcher.PowerDrain = launcherObject.AddComponent<PowerDrain>();
        launcher.Loaders = new System.Collections.Generic.List<SYSALIN.Ship.Modules.PayloadLauncher.PayloadLauncherLoader> { loader };
        launcher.LaunchStateIndicator = new ChangeResponsiveBool();
        // The loader and the launcher reference each other.
        loader.payloadLauncherModule = launcher;
        launcherObject.SetActive(true);
        var payloadObject = new GameObject("Decoy");
        payloadObject.AddComponent<PhotonView>().ViewID = 3606;
        var payload = payloadObject.AddComponent<SYSALIN.Ship.Object.Payload>();
        Engine.RunFrames(1);
        SYSALIN.Ship.Object.Payload launched = null;
        // Records the payload that OnLaunched reports.
        payload.OnLaunched += p => launched = p;
        // The payload is put into the socket at once, before the command runs.
        socket.InsertImmediate(payload, false);

        Assert.True(Console.ExecuteCommand("launcher_fire"));
        // Thirty frames run before the test checks that the very payload loaded was the one
        // launched.
        Engine.RunFrames(30);

        Assert.Same(payload, launched);
    }
}
