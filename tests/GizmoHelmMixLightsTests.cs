/*
 * Xunit tests that build small scenes by hand, run frames through Engine, and check the client's
 * reactions. The first shows a HUD overlay group following the local player's interaction mode.
 * The second shows the audio mix and the scene's helm controller switching as the helm ability
 * starts and stops. The third shows ship lights answering a breaker trip, a room's pressure and
 * the silent-mode switch. The last shows a retaken helm ability stopping on ship death.
 * LocalPlayer builds the player that three of the tests use, and Trigger fills
 * SnapshotController's private trigger slots by reflection. Each test begins with Engine.Reset and
 * an offline room.
 */
using System.Reflection;
using FMODUnity;
using Photon.Pun;
using SYSALIN.Client.Audio;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Space;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

/// <summary>
/// SYSALIN core's jobs, each through its mended gap, from the job's entry.
/// </summary>
[Collection("Engine")]
public class GizmoHelmMixLightsTests
{
    /// <summary>A local player as the player prefab holds it.</summary>
    static SYSALIN.Game.Player.LocalPlayer LocalPlayer(Transform ship = null)
    {
        // The GameplayManager object is made before the player, so it already exists when the
        // player's components wake.
        new GameObject("Gameplay").AddComponent<SYSALIN.Game.GameplayManager>();
        var playerObject = new GameObject("LocalPlayer");
        playerObject.SetActive(false);
        // With no ship given, the player stays at the scene root; the helm tests pass the ship so
        // the player sits inside it.
        playerObject.transform.SetParent(ship);
        playerObject.AddComponent<PhotonView>();
        playerObject.AddComponent<Opsive.Shared.Input.PlayerInput>();
        var locomotion = playerObject.AddComponent<CustomCharacterLocomotion>();
        playerObject.AddComponent<SYSALIN.Game.Player.PlayerParameters>();
        var player = playerObject.AddComponent<SYSALIN.Game.Player.LocalPlayer>();
        player.Locomotion = locomotion;
        playerObject.SetActive(true);
        return player;
    }

    /// <summary>
    /// Job 27: a HUD gizmo hidden at a terminal hides while the local player's mode is at the
    /// terminal and shows again when the player leaves it.
    /// </summary>
    [Fact]
    public void J27AHudGizmoFollowsTheLocalPlayersInteractionMode()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var player = LocalPlayer();
        // A health component with a 100-point Health attribute, added after the player is already
        // active.
        player.gameObject.AddComponent<CustomCharacterHealth>().CharacterAttribute = new Opsive.UltimateCharacterController.Traits.Attribute("Health", 100f);
        var hud = new GameObject("IncomingDamage");
        // The HUD object stays inactive until gizmoGroup and disabledModes are set, so the
        // component sees both when it wakes.
        hud.SetActive(false);
        var gizmo = hud.AddComponent<SYSALIN.Client.Player.HUD.HUD_PlayerIncomingDamage>();
        gizmo.gizmoGroup = new GameObject("Overlays");
        gizmo.disabledModes = InteractionMode.TerminalScreen;
        hud.SetActive(true);
        // One frame lets the gizmo start; the overlays are shown because the player is in no
        // disabled mode yet.
        Engine.RunFrames(1);
        Assert.True(gizmo.gizmoGroup.activeSelf);

        // No frame runs between the mode change and the check, so the group must hide at the
        // moment the mode is activated.
        player.InteractionState.ActivateMode(InteractionMode.TerminalScreen);
        Assert.False(gizmo.gizmoGroup.activeSelf);

        // Leaving the mode shows the group again, also without a frame in between.
        player.InteractionState.DeactivateMode(InteractionMode.TerminalScreen);
        Assert.True(gizmo.gizmoGroup.activeSelf);
    }

    /// <summary>A parameter trigger of the mix, as its inspector slot holds it.</summary>
    static StudioGlobalParameterTrigger Trigger(SnapshotController snapshots, string name)
    {
        // The trigger sits on the same object as the SnapshotController it is wired into.
        var trigger = snapshots.gameObject.AddComponent<StudioGlobalParameterTrigger>();
        // The slot is a private instance field found by name; a misspelt name makes GetField
        // return null, and SetValue then throws.
        typeof(SnapshotController).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(snapshots, trigger);
        return trigger;
    }

    /// <summary>
    /// Job 29: the local player cannot take a helm held on foot; taking the free helm of its ship
    /// mutes the air-loss mix and gives the helm to the in-space check; the external-camera key
    /// switches the pilot's view mix; leaving the helm brings the air loss back.
    /// </summary>
    [Fact]
    public void J29TakingTheHelmSwitchesTheHelmMix()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var mix = new GameObject("Mix");
        mix.SetActive(false);
        var snapshots = mix.AddComponent<SnapshotController>();
        var airLoss = Trigger(snapshots, "airLossParameterTrigger");
        // These triggers are not checked, but their slots are filled so the controller has none
        // left empty.
        Trigger(snapshots, "inSpaceParameterTrigger");
        Trigger(snapshots, "controllingTurretTrigger");
        var externalView = Trigger(snapshots, "pilotExternalViewTrigger");
        Trigger(snapshots, "pilotInternalViewTrigger");
        // The in-game menu emitter is also private and is set the same way as the triggers.
        typeof(SnapshotController).GetField("inGameMenuSnapshotEmitter", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(snapshots, mix.AddComponent<StudioEventEmitter>());
        mix.SetActive(true);
        var shipObject = new GameObject("Ship");
        // The ship stays inactive until the helm and the cruise module, each with its own
        // PowerDrain, are in place under it.
        shipObject.SetActive(false);
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<PlayerControlledShip>();
        var helmObject = new GameObject("Helm");
        helmObject.transform.SetParent(shipObject.transform);
        var helmModule = helmObject.AddComponent<SYSALIN.Ship.Modules.Helm>();
        helmModule.PowerDrain = helmObject.AddComponent<Gameplay.Power.PowerDrain>();
        var cruiseObject = new GameObject("Cruise");
        cruiseObject.transform.SetParent(shipObject.transform);
        // The helm points at the cruise module on a sibling object of the ship.
        helmModule.cruiseModeModule = cruiseObject.AddComponent<SYSALIN.Ship.Modules.CruiseControlModule>();
        helmModule.cruiseModeModule.PowerDrain = cruiseObject.AddComponent<Gameplay.Power.PowerDrain>();
        shipObject.SetActive(true);
        var helmInput = ship.effectsDriver.HelmInputActionReferences;
        // Every public field of the helm input set gets a reference to a new, enabled action named
        // after the field; ExternalCamera is later pressed through one of these.
        foreach (var field in helmInput.GetType().GetFields())
        {
            var action = new InputAction(field.Name);
            action.Enable();
            field.SetValue(helmInput, InputActionReference.Create(action));
        }
        foreach (var field in ship.commandInput.GetType().GetFields())
        {
            // Only fields that hold a CommandInputAction get a fresh InputAction; null and other
            // field types fail the pattern and are skipped.
            if (field.GetValue(ship.commandInput) is CommandInputAction command)
            {
                command.Action = new InputAction(field.Name);
            }
        }
        // The player is made a child of the ship, so it is aboard when it takes the helm.
        var player = LocalPlayer(shipObject.transform);
        player.gameObject.AddComponent<Opsive.Shared.Game.Character>().cruiseCamera = new GameObject("CruiseCamera").AddComponent<Opsive.UltimateCharacterController.Camera.CameraController>();
        // The player's atmosphere tracker on the wreck finds no oxygen: the air loss is real.
        var trackerObject = new GameObject("AtmosphereTracker");
        trackerObject.transform.SetParent(player.transform);
        trackerObject.AddComponent<CharacterAtmosphericDataTracker>();
        Gameplay.SpacePlatforms.PlatformUtils.CurrentWreckPlatform = new GameObject("Wreck").AddComponent<Gameplay.SpacePlatforms.SpacePlatform>();
        // A manual start type means the ability starts only through TryStartAbility.
        var helm = new ControllingHelm { StartType = Opsive.UltimateCharacterController.Character.Abilities.Ability.AbilityStartType.Manual };
        player.Locomotion.Abilities = new Opsive.UltimateCharacterController.Character.Abilities.Ability[] { helm };
        // Two frames let the ship, mix and player components start before the ability is tried.
        Engine.RunFrames(2);
        airLoss.Value = 1f;
        // With the helm operators marked as infantry, the start is refused; the flag is cleared
        // before the real start.
        ship.helmOperators.IsInfantry = true;
        Assert.False(player.Locomotion.TryStartAbility(helm));
        ship.helmOperators.IsInfantry = false;

        Assert.True(player.Locomotion.TryStartAbility(helm));
        Assert.Equal(0f, airLoss.Value);
        Assert.Same(helmModule, SYSALIN.Game.ShardPlayerScene.HelmController);
        // The press takes effect without a frame: the external view trigger reads 1 right after
        // it.
        helmInput.ExternalCamera.action.Press();
        Assert.Equal(1f, externalView.Value);

        // Stopping the ability restores the air loss to 1 and clears the scene's helm controller.
        player.Locomotion.TryStopAbility(helm);
        Assert.Equal(1f, airLoss.Value);
        Assert.Null(SYSALIN.Game.ShardPlayerScene.HelmController);
    }

    /// <summary>
    /// Job 25: the ship's lights hear the buses: a power breaker tripping on its own sets the alarm
    /// going, the bridge's pressure falling to a breach and back sets its alarm on and off (a room
    /// without lights losing its air is no fault), and the silent-mode switch puts the lights on
    /// the silent style.
    /// </summary>
    [Fact]
    public void J25TheShipsLightsFollowABreakerTripThePressureAndSilentMode()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // Both event buses exist before the ship and lights, since the lights react through them.
        new GameObject("ModelBus").AddComponent<SYSALIN.Network.ModelEventBus>();
        new GameObject("ViewBus").AddComponent<SYSALIN.Client.ViewEventBus>();
        // MakeShip is a private static helper of another test class; its first parameter is an out
        // parameter, so Invoke writes the new ship into arguments[0].
        var makeShip = typeof(VoidJumpDisplaysTests).GetMethod("MakeShip", BindingFlags.NonPublic | BindingFlags.Static);
        var arguments = new object[] { null, 3501 };
        makeShip.Invoke(null, arguments);
        var ship = (PlayerControlledShip)arguments[0];
        ship.gameObject.AddComponent<SYSALIN.Ship.Hull.ShipHull>();
        var controller = ship.gameObject.AddComponent<SYSALIN.Client.Ship.Hull.LightSourceController>();
        // The alarm cycles half a second on and half a second off.
        controller.alarmCycleOnTime = 0.5f;
        controller.alarmCycleOffTime = 0.5f;
        var bridge = new GameObject("Bridge").AddComponent<Gameplay.Atmosphere.Room>();
        bridge.Categories = Gameplay.Atmosphere.RoomCategory.HullAtmosphere;
        bridge.transform.SetParent(ship.transform);
        var lamp = new GameObject("Lamp");
        // The lamp stays inactive until its setting, Light, empty renderer array and room are set.
        lamp.SetActive(false);
        lamp.transform.SetParent(bridge.transform);
        var light = lamp.AddComponent<SYSALIN.Client.Ship.Hull.PoweredLightSource>();
        light.Setting = ScriptableObject.CreateInstance<VFX.Lights.LightSourceSetting>();
        light.lights = new[] { lamp.AddComponent<Light>() };
        light.renders = new Renderer[0];
        light._room = bridge;
        lamp.SetActive(true);
        // A protected power system is borrowed from another test class's private helper and called
        // with the arguments 1 and 1f.
        var power = (Gameplay.Power.ProtectedPowerSystem)typeof(MotionScanPowerCarrierTests).GetMethod("MakeProtectedSystem", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { 1, 1f });
        Engine.RunFrames(2);
        // Two frames after setup, no alarm has started.
        Assert.NotEqual(SYSALIN.Client.Ship.Hull.LightEvent.AlarmStarted, light.lastEvent);

        // FixedUpdate is stepped by hand until the first breaker turns off, at most 100 times, so
        // the loop ends even if it never trips.
        for (int i = 0; i < 100 && power.Breakers[0].isOn; i++)
        {
            power.FixedUpdate();
        }
        // Two frames carry the trip through to the light.
        Engine.RunFrames(2);
        Assert.Equal(SYSALIN.Client.Ship.Hull.LightEvent.AlarmStarted, light.lastEvent);
        // After 300 more frames, the alarm has ended.
        Engine.RunFrames(60 * 5);
        Assert.Equal(SYSALIN.Client.Ship.Hull.LightEvent.AlarmEnded, light.lastEvent);

        // The pressure change raises the alarm with no frame run, and restoring MAX_PRESSURE ends
        // it the same way.
        bridge._pressureLevel = 0f;
        Assert.Equal(SYSALIN.Client.Ship.Hull.LightEvent.AlarmStarted, light.lastEvent);
        bridge._pressureLevel = Gameplay.Atmosphere.Atmosphere.MAX_PRESSURE;
        Assert.Equal(SYSALIN.Client.Ship.Hull.LightEvent.AlarmEnded, light.lastEvent);
        // The hold has no light and is not under the ship; it only needs to lose its air without
        // breaking the steps that follow.
        var hold = new GameObject("Hold").AddComponent<Gameplay.Atmosphere.Room>();
        hold.Categories = Gameplay.Atmosphere.RoomCategory.HullAtmosphere | Gameplay.Atmosphere.RoomCategory.Pressurized;
        hold._pressureLevel = 0f;
        hold._oxygenLevel = 0f;

        ship.gameObject.AddComponent<SYSALIN.Ship.Modules.ThrusterBoosterController>();
        var panel = new GameObject("SilentMode");
        // The silent-mode panel stays inactive until its switch, button, void drive and SilentMode
        // component are wired.
        panel.SetActive(false);
        panel.transform.SetParent(ship.transform);
        var silentSwitch = panel.AddComponent<SYSALIN.Client.Ship.Interactions.SwitchClicker>();
        silentSwitch.addButton = panel.AddComponent<SYSALIN.Client.Ship.Interactions.ModCheckButton>();
        silentSwitch.switchButtonParent = new GameObject("SwitchButton");
        silentSwitch.switchButtonParent.SetActive(false);
        var drive = new GameObject("VoidDrive");
        drive.transform.SetParent(panel.transform);
        drive.AddComponent<PhotonView>();
        // The void drive sits under the panel with its own PhotonView and PowerDrain.
        drive.AddComponent<SYSALIN.Ship.Modules.VoidDriveModule>().PowerDrain = drive.AddComponent<Gameplay.Power.PowerDrain>();
        panel.AddComponent<SilentMode>().switchClicker = silentSwitch;
        panel.SetActive(true);
        // One frame after the click, the light's last event is SilentMode.
        silentSwitch.StartClick();
        Engine.RunFrames(1);
        Assert.Equal(SYSALIN.Client.Ship.Hull.LightEvent.SilentMode, light.lastEvent);
    }

    /// <summary>
    /// The helm taken a second time still stops when its ship dies.
    /// </summary>
    [Fact]
    public void TheHelmTakenAgainStopsWhenItsShipDies()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var shipObject = new GameObject("Ship");
        shipObject.SetActive(false);
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<PlayerControlledShip>();
        var helmObject = new GameObject("Helm");
        helmObject.transform.SetParent(shipObject.transform);
        helmObject.AddComponent<SYSALIN.Ship.Modules.Helm>().PowerDrain = helmObject.AddComponent<Gameplay.Power.PowerDrain>();
        var cruiseObject = new GameObject("Cruise");
        cruiseObject.transform.SetParent(shipObject.transform);
        cruiseObject.AddComponent<SYSALIN.Ship.Modules.CruiseControlModule>().PowerDrain = cruiseObject.AddComponent<Gameplay.Power.PowerDrain>();
        shipObject.SetActive(true);
        foreach (var field in ship.effectsDriver.HelmInputActionReferences.GetType().GetFields())
        {
            // The same helm ship as in the mix test, except that the input actions here are not
            // enabled.
            field.SetValue(ship.effectsDriver.HelmInputActionReferences, InputActionReference.Create(new InputAction(field.Name)));
        }
        foreach (var field in ship.commandInput.GetType().GetFields())
        {
            if (field.GetValue(ship.commandInput) is CommandInputAction command)
            {
                command.Action = new InputAction(field.Name);
            }
        }
        var player = LocalPlayer(shipObject.transform);
        player.gameObject.AddComponent<Opsive.Shared.Game.Character>().cruiseCamera = new GameObject("CruiseCamera").AddComponent<Opsive.UltimateCharacterController.Camera.CameraController>();
        var helm = new ControllingHelm { StartType = Opsive.UltimateCharacterController.Character.Abilities.Ability.AbilityStartType.Manual };
        player.Locomotion.Abilities = new Opsive.UltimateCharacterController.Character.Abilities.Ability[] { helm };
        Engine.RunFrames(2);
        // The first start and stop set up the second start, which is the one tested.
        Assert.True(player.Locomotion.TryStartAbility(helm));
        player.Locomotion.TryStopAbility(helm);

        Assert.True(player.Locomotion.TryStartAbility(helm));
        // The death event is raised directly with the ship; the ability must be inactive right
        // after.
        ship.OnDeath?.Invoke(ship);
        Assert.False(helm.IsActive);
    }
}
