/*
 * Runs the ship's void jump system in an offline room and checks the displays tied to its states:
 * the jump-flow HUD and its guide markers, the hull's powered lights, the tunnel effects and the
 * threat panel. Each test builds a ship with MakeShip and plots the course to sector 1 by RPC. It
 * then drives the jump with EnterVoid, SendSignal or ChangeActiveState. Engine.RunFrames is
 * advanced before asserting, because the displays change over frames rather than at the call. Each
 * ship takes its own view ID.
 */
using Gameplay.Ship.VoidJump;
using Photon.Pun;
using Gameplay.Atmosphere;
using Gameplay.NPC.AI;
using SYSALIN.Game.Missions;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Client.Ship.Hull;
using SYSALIN.Ship.Hull;
using SYSALIN.Space;
using UnityEngine;
using UnityEngine.UIElements;
using UnityEngine.Rendering.HighDefinition;
using VFX;
using VFX.Lights;
using UI.MainHUD;
using Xunit;

/// <summary>
/// The void-jump displays joined to the ship's void jump system: the flow HUD (UI job 44), the
/// threat panel (UI job 18), the tunnel (UI job 44) and the ship's lights (core J25).
/// </summary>
[Collection("Engine")]
public class VoidJumpDisplaysTests
{
    /// <summary>
    /// A ship with its jump system on a two-sector route, as the scene holds it.
    /// </summary>
    private static VoidJumpSystem MakeShip(out PlayerControlledShip ship, int viewId)
    {
        var shipObject = new GameObject("Ship");
        // The object stays inactive while components are added, so their Awake and OnEnable wait
        // until photonView and PlayerShip are set at SetActive(true).
        shipObject.SetActive(false);
        shipObject.AddComponent<PhotonView>().ViewID = viewId;
        ship = shipObject.AddComponent<PlayerControlledShip>();
        var jumpSystem = shipObject.AddComponent<VoidJumpSystem>();
        jumpSystem.photonView = shipObject.GetComponent<PhotonView>();
        jumpSystem.PlayerShip = ship;
        shipObject.SetActive(true);
        // Replaces the active session, and its route receives the sectors built below.
        GameSessionDataManager.ActiveSession = new GameSessionDataManager.SessionData();
        var sectors = GameSessionDataManager.ActiveSession.Route.SectorCollection.Sectors;
        // The starting sector, index 0, is also the jump system's FromSector.
        sectors.Add(jumpSystem.FromSector = new GameSessionSector("Here", 0));
        var destination = new GameSessionSector("Destination", 1);
        var star = new GameObject("Star");
        star.AddComponent<PhotonView>();
        // The destination, index 1, gets a networked star as its main object.
        destination.mainObject = star.AddComponent<OrbitObject>();
        sectors.Add(destination);
        // Every route sector gets a void counterpart with the same index and "Void " before its
        // name, so plotting sector 1 targets "Void Destination".
        foreach (var sector in sectors)
        {
            GameSessionDataManager.ActiveSession.Route.SectorCollection.VoidSectors.Add(
                new GameSessionSector("Void " + sector.SectorName, sector.SectorIndex) { SectorType = SectorTypes.Void });
        }
        return jumpSystem;
    }

    // Job 44: the course plotted by RPC shows the jump panel with the target and moves the guide
    // from the astral map to the lever; the jump under way marks the terminal in use.
    [Fact]
    public void ThePlottedCourseAndTheJumpLeadTheVoidJumpFlow()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var jumpSystem = MakeShip(out _, 3401);
        new GameObject("Status").AddComponent<Status>();
        var hud = new GameObject("VoidJumpFlow");
        // Kept inactive until the document and both markers are set, so the flow's setup sees them
        // all on activation.
        hud.SetActive(false);
        hud.AddComponent<UIDocument>().visualTreeAsset = VisualTreeAsset.Load("src/VoidJumpFlow.uxml");
        var flow = hud.AddComponent<VoidJumpFlow>();
        flow.AstralMapMarker = new GameObject("AstralMap").AddComponent<FlowMarker>();
        flow.VoidJumpLeverMarker = new GameObject("Lever").AddComponent<FlowMarker>();
        hud.SetActive(true);
        // One frame runs the start-up of the newly active components.
        Engine.RunFrames(1);

        // In this mode, with no course plotted yet, the guide marks the astral map and not the
        // lever.
        InteractionManager.SingleInstance.InteractionMode = InteractionMode.VirtualRealityMechNav;
        Assert.True(flow.AstralMapMarker.enabled);
        Assert.False(flow.VoidJumpLeverMarker.enabled);

        // In the offline room the RPC to all runs locally at once, so the asserts that follow need
        // no frame.
        jumpSystem.photonView.RPC(nameof(VoidJumpSystem.SetDestinationSector), RpcTarget.All, 1);
        Assert.Equal("Void Destination", flow.targetSector.SectorName);
        Assert.False(flow.AstralMapMarker.enabled);
        // Plotting moves the guide from the astral map to the lever and shows the panel with its
        // root visible.
        Assert.True(flow.VoidJumpLeverMarker.enabled);
        Assert.True(flow.uiController.IsShown);
        Assert.Equal(Visibility.Visible, flow.uiController.root.style.visibility.value);

        jumpSystem.EnterVoid();
        // These frames carry the jump through spin-up into the stable tunnel, where the terminal
        // counts as in use.
        Engine.RunFrames(60 * 4);
        Assert.IsType<VoidJumpTravellingStable>(jumpSystem.ActiveState);
        Assert.True(flow.terminalInUse);
        // Puts the interaction mode back to its default after the checks.
        InteractionManager.SingleInstance.InteractionMode = default;
    }

    // J25: the hull's lights follow the ship: a hit flashes the hull's room (alarm style, the
    // alarm cycle brightening every light) until the flash is over, and the jump's spin-up puts
    // the lights on the drive-charging style.
    [Fact]
    public void TheHullsLightsFlashOnAHitAndChargeWithTheJump()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var jumpSystem = MakeShip(out var ship, 3402);
        // Full health, 100 of 100, so the 10-point hit below takes it to 90.
        ship.MaxHitPoints = new Gameplay.Utilities.ModifiableFloat(100f);
        ship.HitPoints = 100f;
        ship.gameObject.AddComponent<ShipHull>();
        var controller = ship.gameObject.AddComponent<LightSourceController>();
        // The alarm cycle runs half a second on and half a second off.
        controller.alarmCycleOnTime = 0.5f;
        controller.alarmCycleOffTime = 0.5f;
        // The lamp sits under the Bridge room, which sits under the ship, and the lamp's _room is
        // set to that room.
        var bridge = new GameObject("Bridge").AddComponent<Room>();
        bridge.transform.SetParent(ship.transform);
        var lamp = new GameObject("Lamp");
        // Kept inactive while Setting, lights, renders and room are assigned, so the light starts
        // with all of them in place.
        lamp.SetActive(false);
        lamp.transform.SetParent(bridge.transform);
        var setting = ScriptableObject.CreateInstance<LightSourceSetting>();
        // Both styles use a curve held at 1 from time 0 to time 1, a constant value for the checks
        // below.
        setting.alarmOn = new LightFlickerEffect { flickerCurve = AnimationCurve.Constant(0f, 1f, 1f) };
        setting.impulseCharge = new LightFlickerEffect { flickerCurve = AnimationCurve.Constant(0f, 1f, 1f) };
        var light = lamp.AddComponent<PoweredLightSource>();
        light.Setting = setting;
        light.lights = new[] { lamp.AddComponent<Light>() };
        light.lights[0].color = Color.white;
        light.renders = new Renderer[0];
        light._room = bridge;
        lamp.SetActive(true);
        jumpSystem.photonView.RPC(nameof(VoidJumpSystem.SetDestinationSector), RpcTarget.All, 1);
        Engine.RunFrames(2);
        // Two frames after plotting, the light's last event is the waiting state.
        Assert.Equal(LightEvent.WaitingForContractStateEvent, light.lastEvent);

        // A 10-point hit at the origin with no rotation.
        ship.ApplyHitDamage(10f, null, null, Vector3.zero, Quaternion.identity);
        Engine.RunFrames(2);
        Assert.Equal(LightEvent.AlarmStarted, light.lastEvent);
        Assert.Same(setting.alarmOn, light.currentStyle);
        // White's red channel of 1 reads 2 during the alarm, from the brightening the alarm cycle
        // applies.
        Assert.Equal(2f, light.lights[0].color.r, 3);

        // After these frames the flash is over: AlarmEnded is the last event and the alarm cycle
        // is back at 0.
        Engine.RunFrames(60 * 4);
        Assert.Equal(LightEvent.AlarmEnded, light.lastEvent);
        Assert.Equal(0f, controller.LocationState.AlarmCycle);

        jumpSystem.EnterVoid();
        // One frame into spin-up is enough to put the light on the charging style.
        Engine.RunFrames(1);
        Assert.Equal(LightEvent.ChargingCapacitorStateEvent, light.lastEvent);
        Assert.Same(setting.impulseCharge, light.currentStyle);
    }

    // Job 44 (tunnel): the jump's states reach the tunnel through the message pool: spin-up shows
    // the tunnel with its stable lights and the void's reflections, the stable tunnel keeps it,
    // and going back to inactive hides it.
    [Fact]
    public void TheJumpsStatesDriveTheTunnel()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var jumpSystem = MakeShip(out _, 3403);
        jumpSystem.photonView.RPC(nameof(VoidJumpSystem.SetDestinationSector), RpcTarget.All, 1);
        var tunnelObject = new GameObject("Tunnel");
        // Kept inactive until every reference is set, with the renderer starting disabled so that
        // showing the tunnel shows up as enabling it.
        tunnelObject.SetActive(false);
        var tunnel = tunnelObject.AddComponent<VoidJumpTunnelTweener>();
        tunnel.tunnelRenderer = tunnelObject.AddComponent<MeshRenderer>();
        tunnel.tunnelRenderer.enabled = false;
        tunnel.tunnelRenderer.material = new Material(Shader.Find("Tunnel"));
        tunnel.tunnelAnimator = tunnelObject.AddComponent<Animator>();
        tunnel.lightSource_Stable = new GameObject("Stable").AddComponent<EnvironmentFlickeringLightSource>();
        tunnel.lightSource_Unstable = new GameObject("Unstable").AddComponent<EnvironmentFlickeringLightSource>();
        tunnel.refProbe = new GameObject("Probe").AddComponent<ReflectionProbeTweener>();
        // A one-second fade means the probe weight is still below 1 right after spin-up and
        // reaches 1 later.
        tunnel.refProbe.fadeInDuration = 1f;
        tunnel.particleGroup = new GameObject("Particles").transform;
        tunnelObject.SetActive(true);
        // One frame starts the tunnel before the jump begins.
        Engine.RunFrames(1);

        jumpSystem.EnterVoid();
        Engine.RunFrames(1);
        Assert.True(tunnel.tunnelRenderer.enabled);
        Assert.True(tunnel.lightSource_Stable.gameObject.activeSelf);
        Assert.True(tunnel.particleGroup.gameObject.activeSelf);
        // A weight below 1 means the reflections are still fading in on the first frame.
        Assert.True(tunnel.refProbe.GetComponent<HDProbe>().weight < 1f);

        Engine.RunFrames(60 * 4);
        Assert.IsType<VoidJumpTravellingStable>(jumpSystem.ActiveState);
        Assert.True(tunnel.tunnelRenderer.enabled);
        Assert.True(tunnel.lightSource_Stable.gameObject.activeSelf);
        // The extra 70 frames after reaching the stable state bring the weight to its full 1.
        Engine.RunFrames(70);
        Assert.Equal(1f, tunnel.refProbe.GetComponent<HDProbe>().weight);

        // Deactivate returns the system to inactive within one frame, which hides the renderer and
        // the stable lights.
        jumpSystem.SendSignal(VoidJumpSignal.Deactivate);
        Engine.RunFrames(1);
        Assert.IsType<VoidJumpInactive>(jumpSystem.ActiveState);
        Assert.False(tunnel.tunnelRenderer.enabled);
        Assert.False(tunnel.lightSource_Stable.gameObject.activeSelf);

        // The 3 s hide left by the last exit must not hide a new spin-up, nor an interdiction
        // out of the unstable tunnel.
        Engine.RunFrames(60 * 2);
        // Spin-up starts while the hide from the exit is still pending, and the frames before and
        // after EnterVoid together run past that hide's due time.
        jumpSystem.EnterVoid();
        Engine.RunFrames(60 * 2);
        Assert.IsType<VoidJumpSpinningUp>(jumpSystem.ActiveState);
        Assert.True(tunnel.tunnelRenderer.enabled);
        // Moving from the unstable tunnel into interdiction and holding it for 240 frames must
        // still leave the renderer on.
        jumpSystem.ChangeActiveState<VoidJumpTravellingUnstable>();
        Engine.RunFrames(1);
        jumpSystem.ChangeActiveState<VoidJumpInterdiction>();
        Engine.RunFrames(60 * 4);
        Assert.IsType<VoidJumpInterdiction>(jumpSystem.ActiveState);
        Assert.True(tunnel.tunnelRenderer.enabled);
    }

    // Job 18: the threat panel follows the jump: its encounter texts in the void (void mode), and
    // after the arrival (post-jump) the sector layout with the spawner's patrol count.
    [Fact]
    public void TheThreatPanelFollowsTheJumpIntoTheVoidAndBack()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var jumpSystem = MakeShip(out _, 3404);
        jumpSystem.photonView.RPC(nameof(VoidJumpSystem.SetDestinationSector), RpcTarget.All, 1);
        var spawnerObject = new GameObject("Spawner");
        spawnerObject.AddComponent<PhotonView>();
        var spawner = spawnerObject.AddComponent<Spawner>();
        // A 20-second wait with a 40-second random buffer.
        var wait = new WaitDuration { duration = 20f, randomWaitBufferSecond = 40f };
        // One spawner with localization keys for its header and body, and one wait step with its
        // objective text.
        jumpSystem.SetSpawners(
            new System.Collections.Generic.List<VoidJumpSystem.JumpSpawner>
            {
                new VoidJumpSystem.JumpSpawner
                {
                    header = new VoidJumpSystem.LocalizedText { key = "threat-raiders" },
                    body = new VoidJumpSystem.LocalizedText { key = "threat-raiders-body" },
                    entitySpawner = spawner
                }
            },
            new System.Collections.Generic.List<VoidJumpSystem.SpawnerWaitDuration>
            {
                new VoidJumpSystem.SpawnerWaitDuration { objective = "Hold out", waitDurationBeh = wait }
            });
        var hud = new GameObject("ThreatPanel");
        hud.SetActive(false);
        hud.AddComponent<UIDocument>().visualTreeAsset = VisualTreeAsset.Load("src/UI/MainHUD/ThreatPanel.uxml");
        var panel = hud.AddComponent<ThreatPanelController>();
        hud.SetActive(true);
        // Two frames run the panel's start-up before the jump.
        Engine.RunFrames(2);

        jumpSystem.EnterVoid();
        Engine.RunFrames(60 * 4);
        Assert.IsType<VoidJumpTravellingStable>(jumpSystem.ActiveState);
        // In the stable tunnel the panel is in void mode, its root state is named after
        // NetworkState.InVoid, and the header shows the spawner's header key as given.
        Assert.Equal(ThreatPanelController.ThreatPanelModes.Void, panel._currentMode);
        Assert.Equal(nameof(VoidJumpState.NetworkState.InVoid), panel._root.state);
        Assert.Equal("threat-raiders", panel._topHeader.text);

        // Target intensity 3 is the value the patrol count shows after the return.
        spawner.SetTargetIntensity(3);
        // Spinning down and then going inactive ends the jump, and three frames later the panel is
        // in difficulty mode.
        jumpSystem.DebugTransitionToSpinningDownState();
        jumpSystem.ChangeActiveState<VoidJumpInactive>();
        Engine.RunFrames(3);
        Assert.Equal(ThreatPanelController.ThreatPanelModes.Difficulty, panel._currentMode);
        Assert.Equal("3", panel._patrols.text);
    }
}
