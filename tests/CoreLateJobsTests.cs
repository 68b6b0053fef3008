/*
 * Exercises twenty gameplay and client systems by building small scenes of Unity objects in code,
 * stepping them with the Engine frame loop and reading back their state. Each test creates its own
 * objects, then either runs a set number of frames or calls handlers such as OnTriggerEnter,
 * StartClick or OnPhotonSerializeView directly, and asserts on fields, often private ones reached
 * by reflection. The constructor resets the Engine, and xUnit builds a fresh instance for every
 * test, so each test starts from that reset. Static values such as LocalPlayer.Instance,
 * VoiceDatabase.Current and InputService._instance are set inside a test, and some tests clear
 * them again at the end. Two tests share the PoweredTerminal builder, and the music test reads
 * FMOD playback through IsPlaying.
 */
using System.Collections.Generic;
using FMOD.Studio;
using FMODUnity;
using Gameplay.Ship.VoidJump;
using Photon.Pun;
using SYSALIN.Client.Quests.SectorTwists;
using SYSALIN.Graphics;
using SYSALIN.Client.Player.HUD;
using SYSALIN.Galaxy.Orbits;
using SYSALIN.Client;
using SYSALIN.Client.Player.Interactions.Build;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Ship.Hull;
using Gameplay.Atmosphere;
using SYSALIN.Client.Ship.Views;
using SYSALIN.Client.Ship;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Client.Ship.Modules.Mediators;
using SYSALIN.Ship.Modules;
using SYSALIN.Input;
using UnityEngine.InputSystem;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN;
using SYSALIN.Network;
using SYSALIN.Ship.Status;
using Priority = SYSALIN.Ship.Status.AbstractShipStatusEvent.NotificationEventPriority;
using SYSALIN.Client.Audio;
using SYSALIN.Client.Utils;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs J20-J39 of the core part, each from its entry: music, voice, ambience, twists, EVA,
/// occlusion, input and the shared helpers.
/// </summary>
public class CoreLateJobsTests
{
    /// <summary>
    /// xUnit creates a new instance of this class for every test, so this reset runs once before
    /// each test and not once for the whole class.
    /// </summary>
    public CoreLateJobsTests()
    {
        Engine.Reset();
    }

    /// <summary>
    /// Writes a non-public instance field by name. GetField returns null for a wrong or public
    /// name, so such a name throws at SetValue instead of being skipped. Private fields declared on
    /// a base class are not found with these flags.
    /// </summary>
    private static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(target, value);
    }

    /// <summary>
    /// The state is read before the validity check. Any state other than STOPPED counts as playing,
    /// so STARTING, SUSTAINING and STOPPING all count. An invalid instance is never reported as
    /// playing because of the isValid check.
    /// </summary>
    private static bool IsPlaying(EventInstance instance)
    {
        instance.getPlaybackState(out PLAYBACK_STATE state);
        return instance.isValid() && state != PLAYBACK_STATE.STOPPED;
    }

    [Fact]
    public void TypeReferenceMatchesDefinitionsOfThatTypeOrDerived()
    {
        // Builds the reference from a System.Type. The asserts expect it to print the bare class
        // name, to match the subclass PlayerControlledShip, and to reject an unrelated type such
        // as GameObject.
        var reference = CsObjectReference.FromType(typeof(SpaceCraft));

        Assert.True(reference.HasValue());
        Assert.Equal("SpaceCraft", reference.ToString());
        Assert.True(reference.type.TypeMatch(typeof(PlayerControlledShip)));
        Assert.False(reference.type.TypeMatch(typeof(GameObject)));
    }

    [Fact]
    public void MusicZoneStartsItsTrackOnEnterAndTheTravelTrackFollowsTheVoidJump()
    {
        var controller = new GameObject("Music").AddComponent<MusicController>();
        // There are two tracks. The priority-1 zone track is chosen by the trigger's event name
        // below. The priority-5 travel track has no trigger object and is tied to
        // VoidJumpTravelMusicTrigger through customTriggerType.
        var zoneTrack = new Music { eventName = "event:/Music/Zone", priority = 1 };
        var travelTrack = new Music
        {
            eventName = "event:/Music/VoidTravel",
            priority = 5,
            customTriggerType = new TypeReferences.ClassTypeReference(typeof(VoidJumpTravelMusicTrigger)),
        };
        controller.musicList = new List<Music> { zoneTrack, travelTrack };
        var zone = new GameObject("Zone").AddComponent<MusicTrigger>();
        zone.musicEvent = "event:/Music/Zone";
        var ship = new GameObject("Ship").AddComponent<PlayerControlledShip>();
        // Lets the components created above run their first frames before the trigger handlers are
        // called by hand.
        Engine.RunFrames(2);

        var visitor = new GameObject("Visitor").AddComponent<BoxCollider>();
        // The handler is called directly, not through physics. The visitor is an untagged
        // BoxCollider, so this test expects the music zone to react to any collider.
        zone.OnTriggerEnter(visitor);
        Assert.True(IsPlaying(zoneTrack.instance));
        Assert.True(zoneTrack.isPlaying);

        // Entering stable void travel is expected to start the priority-5 travel track and put it
        // in the first slot of the active stack, while the zone has not yet been exited.
        ship.SetVoidJumpState(new VoidJumpTravellingStable());
        Assert.True(IsPlaying(travelTrack.instance));
        Assert.Same(travelTrack, controller._activeStack[0]);

        // Leaving the zone stops the zone track. A path found in neither Music entry makes
        // GetMusic return null instead of throwing.
        zone.OnTriggerExit(visitor);
        Assert.False(IsPlaying(zoneTrack.instance));
        Assert.Null(controller.GetMusic(new EventReference { Path = "event:/Music/Unknown" }));
    }

    [Fact]
    public void ConstantTwistWarnsThenTurnsOnAtTheRestartAfterItsWarningTime()
    {
        // An offline room is joined first so the PhotonMessageInfo below can be built from
        // PhotonNetwork.LocalPlayer and ServerTimestamp.
        Rooms.JoinOfflineRoom();
        var manager = new GameObject("Twists").AddComponent<SectorTwistManager>();
        var go = new GameObject("Twist");
        go.AddComponent<PhotonView>();
        var twist = go.AddComponent<ApplyPlayerShipModifier>();
        // A Constant twist with default intervals. The test expects it to enter its warning as
        // soon as it is instantiated and still be warning after 30 frames.
        twist.occurence = Occurence.Constant;
        twist.intervalSettings = IntervalSettings.Default;
        SectorTwist warned = null;
        twist.OnWarningState += t => warned = t;

        // Called by hand with the local player as sender and the twist's own view. The test
        // expects this call to raise OnWarningState with this twist before returning.
        twist.OnPhotonInstantiate(new PhotonMessageInfo(PhotonNetwork.LocalPlayer, PhotonNetwork.ServerTimestamp, twist.photonView));
        Assert.Same(twist, warned);
        Assert.True(twist.isWarningActive);

        Engine.RunFrames(30);
        Assert.True(twist.isWarningActive);
        // Steps one frame at a time until the warning ends, capped at 600 frames. A twist that
        // never leaves its warning then fails the next assert instead of looping forever.
        for (int i = 0; i < 600 && twist.isWarningActive; i++)
        {
            Engine.RunFrame();
        }

        // Once the warning is over, the twist must be active and the volumetric fog transition
        // must report that it has faded in.
        Assert.True(twist.isMissionActive);
        Assert.True(VolumetricFogTransitionManager.IsFadedIn);
    }

    [Fact]
    public void AShipModifierTwistPutsItsModifiersBackOnWhenEnabledAgain()
    {
        var go = new GameObject("Twist");
        // The object starts inactive, so Awake and OnEnable of components added here wait until
        // SetActive(true). That lets the target and its modifier be assigned before the twist
        // first turns on.
        go.SetActive(false);
        go.AddComponent<PhotonView>();
        var twist = go.AddComponent<ApplyPlayerShipModifier>();
        var speed = ScriptableObject.CreateInstance<ShipModifierTarget>();
        twist.ShipSpeedModifier = speed;
        // A flat 0.5 modifier on the speed target. The test only checks that the value moves away
        // from 1, not the exact result, so it holds however flat mods combine.
        twist.ShipModifiers.Add(new StatMod(0, Gameplay.Utilities.StatModType.Flat, 0.5f, null) { targetMod = speed });
        go.SetActive(true);
        float modified = speed.Value;
        Assert.NotEqual(1f, modified);

        // Disabling must return the target to 1, and re-enabling must give back exactly the value
        // read before. Enable and disable must therefore add and remove the mod one for one, not
        // stack it a second time.
        twist.enabled = false;
        Assert.Equal(1f, speed.Value);
        twist.enabled = true;
        Assert.Equal(modified, speed.Value);
    }

    [Fact]
    public void AScorchingPulsePutsItsModifiersBackOnWhenEnabledAgain()
    {
        // LocalPlayer.Instance is set to a fresh player before the pulse is built and cleared to
        // null as the last step of the test.
        LocalPlayer.Instance = new GameObject("LocalPlayer").AddComponent<PhotonView>().gameObject.AddComponent<LocalPlayer>();
        var go = new GameObject("Pulse");
        go.SetActive(false);
        go.AddComponent<PhotonView>();
        var twist = go.AddComponent<ScorchingPulse>();
        var routing = ScriptableObject.CreateInstance<ShipModifierTarget>();
        twist.ShipRoutingModifier = routing;
        // Same check as the ship modifier test, but on the routing target of ScorchingPulse.
        twist.ShipModifiers.Add(new StatMod(0, Gameplay.Utilities.StatModType.Flat, 0.5f, null) { targetMod = routing });
        go.SetActive(true);
        float modified = routing.Value;
        Assert.NotEqual(1f, modified);

        twist.enabled = false;
        Assert.Equal(1f, routing.Value);
        twist.enabled = true;
        Assert.Equal(modified, routing.Value);
        LocalPlayer.Instance = null;
    }

    [Fact]
    public void ATwistsStateAndSunDirectionReachAnotherClientsTwist()
    {
        Rooms.JoinOfflineRoom();
        // Local helper that builds a bare twist with its own PhotonView. The first twist is
        // written from and the second is read into.
        SectorTwist Twist(string name)
        {
            var go = new GameObject(name);
            go.AddComponent<PhotonView>();
            return go.AddComponent<ApplyPlayerShipModifier>();
        }
        var owner = Twist("OwnerTwist");
        var client = Twist("ClientTwist");
        owner.SetState(TwistState.Warning);
        owner._sunDirection = Vector3.up;

        // A writing stream records what the owner serializes, and its bytes feed a reading stream.
        // The client's read must take the values in the same order the owner wrote them. The
        // message info is passed as default.
        var written = new PhotonStream(true, null);
        owner.OnPhotonSerializeView(written, default);
        client.OnPhotonSerializeView(new PhotonStream(false, written.ToArray()), default);

        Assert.Equal(TwistState.Warning, client._currentState);
        Assert.Equal(Vector3.up, client._sunDirection);
    }

    [Fact]
    public void ZoneTriggerHidesTheRoomsItsRuleNamesAndIgnoresUntaggedColliders()
    {
        var controller = new GameObject("Occlusion").AddComponent<LocalPlayerOcclusionController>();
        // One rule: while the player is in the Bridge zone, the Engine zone is hidden.
        controller.occlusionRules = new[]
        {
            new LocalPlayerOcclusionController.OcclusionRule
            {
                PlayerZone = OcclusionZoneType.Bridge,
                HideZones = new List<OcclusionZoneType> { OcclusionZoneType.Engine },
            },
        };
        // Each room is an OcclusionNode whose only render parent is itself, with a MeshRenderer as
        // its child. The test reads that renderer's enabled flag to tell whether the room is
        // hidden.
        MeshRenderer Room(OcclusionZoneType zone)
        {
            var node = new GameObject(zone.ToString()).AddComponent<OcclusionNode>();
            node.occlusionZone = zone;
            var mesh = new GameObject("Mesh").AddComponent<MeshRenderer>();
            mesh.transform.SetParent(node.transform);
            node.renderParents = new List<Transform> { node.transform };
            return mesh;
        }
        var engineRoom = Room(OcclusionZoneType.Engine);
        var bridge = Room(OcclusionZoneType.Bridge);
        var trigger = new GameObject("BridgeZone").AddComponent<LocalPlayerOcclusionTrigger>();
        trigger.occlusionZoneType = OcclusionZoneType.Bridge;
        Engine.RunFrames(2);

        // An untagged collider entering the trigger must change nothing, so the engine room stays
        // visible.
        var crate = new GameObject("Crate").AddComponent<BoxCollider>();
        trigger.OnTriggerEnter(crate);
        Assert.True(engineRoom.enabled);

        // A collider tagged Player entering the Bridge zone applies the rule. The Engine room's
        // mesh is disabled, and the Bridge room, which is not in HideZones, stays enabled.
        var body = new GameObject("Body") { tag = "Player" }.AddComponent<BoxCollider>();
        trigger.OnTriggerEnter(body);
        Assert.False(engineRoom.enabled);
        Assert.True(bridge.enabled);
    }

    [Fact]
    public void VoiceSpeaksTheFirstLineQueuesByPriorityDropsIgnoredOnesAndStopsOnShipDeath()
    {
        var database = ScriptableObject.CreateInstance<VoiceDatabase>();
        // The database is loaded from a JSON TextAsset written into a private field. It holds
        // three sequences whose ids match the keys passed to PlayMessage below.
        SetField(database, "voiceDatabaseDefinition", new TextAsset(
            "[{\"id\":\"Hull\",\"voiceEvents\":[{\"voiceKey\":\"Hull\"}]}," +
            "{\"id\":\"Reactor\",\"voiceEvents\":[{\"voiceKey\":\"Reactor\"}]}," +
            "{\"id\":\"Alarm\",\"voiceEvents\":[{\"voiceKey\":\"Alarm\"}]}]"));
        VoiceDatabase.Current = database;
        var voice = new GameObject("Voice").AddComponent<VoiceController>();
        SetField(voice, "homunculusRef", CsObjectReference.ForAny());
        SetField(voice, "voiceEventNameReference", new EventReference { Path = "event:/Voice/Ship" });
        Engine.RunFrames(1);
        var begun = new List<string>();
        var completed = new List<bool>();
        // begun records each sequence id as it starts. completed gets both the hub's completion
        // flags and the callback given with the first line. Both subscriptions are disposed when
        // the method ends, through the using declarations.
        using var onBegin = MessageHub.Instance.Subscribe<VoiceSequenceState>(AudioEvents.ChatterMsgBegin, s => begun.Add(s.Sequence.Id));
        using var onEnd = MessageHub.Instance.Subscribe<VoiceSequenceState, bool>(AudioEvents.ChatterMsgComplete, (s, done) => completed.Add(done));

        // Hull at Low speaks first. Reactor at Low and Alarm at Critical arrive while it speaks
        // and are expected to wait in the queue, with Alarm placed ahead of Reactor.
        voice.PlayMessage("Hull", Priority.Low, done => completed.Add(done));
        voice.PlayMessage("Reactor", Priority.Low);
        voice.PlayMessage("Alarm", Priority.Critical);
        // Set after the first three calls, so only the fourth request, the Flavour Hull, is
        // dropped, and it never enters the queue.
        voice.IgnoredPriorities = Priority.Flavour;
        voice.PlayMessage("Hull", Priority.Flavour);
        Engine.RunFrames(2);
        Assert.Equal(new[] { "Hull" }, begun);
        // Reads the private queue by reflection. It holds only the waiting sequences, Critical
        // before Low. The speaking Hull line is not in it.
        var queue = (List<VoiceSequenceState>)typeof(VoiceController).GetField("voiceSequenceQueue", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(voice);
        Assert.Equal(new[] { "Alarm", "Reactor" }, queue.ConvertAll(q => q.Sequence.Id));

        // The ship-death event must empty the queue and end the speaking line, leaving exactly one
        // true entry in completed. VoiceDatabase.Current is reset afterwards.
        EventController.PlayerShipDeathInitiated.Publish();
        Engine.RunFrames(2);
        Assert.Empty(queue);
        Assert.Equal(new[] { true }, completed);
        VoiceDatabase.Current = null;
    }

    [Fact]
    public void PlayerDriftingOutOfRangeIsDamagedThenKilledWithTheOxygenMeterOpen()
    {
        Rooms.JoinOfflineRoom();
        var ship = new GameObject("PlayerShip").AddComponent<PlayerShip>();
        // With a radius of 50 and the player at x = 5000, the player starts a hundred times the
        // radius away from the ship's origin.
        ship.ShipGenerationProperties.activeAreaRadius = 50f;
        new GameObject("Gameplay").AddComponent<GameplayManager>().currentShip = ship;
        var playerObject = new GameObject("LocalPlayer");
        playerObject.AddComponent<PhotonView>();
        var hud = new GameObject("Hud").AddComponent<LocalPlayerHudReference>();
        hud.OxygenCanvasParent = hud.gameObject.AddComponent<Canvas>();
        var player = playerObject.AddComponent<LocalPlayer>();
        player._hudReference = hud;
        player.MyHealth = 100;
        var eva = playerObject.AddComponent<EvaHandler>();
        // Both alarm events get paths: the oxygen alarm and the too-far-from-ship alarm.
        eva._oxygenAlarmStartSfx = new EventReference { Path = "event:/SFX/OxygenAlarm" };
        eva._tooFarFromShipAlarmStartSfx = new EventReference { Path = "event:/SFX/TooFarAlarm" };
        playerObject.transform.position = new Vector3(5000f, 0f, 0f);
        Player died = null;
        LocalPlayer.OnDied.Subscribe(p => died = p);

        // After 60 frames the oxygen meter is open and health is below 100, but OnDied has not
        // fired yet. 400 more frames, 460 in all, must raise OnDied with this LocalPlayer.
        Engine.RunFrames(60);
        Assert.True(hud.ReferenceHUD.OxygenMeter.IsOpen);
        Assert.True(player.MyHealth < 100);
        Assert.Null(died);

        Engine.RunFrames(400);
        Assert.Same(player, died);
    }

    [Fact]
    public void AVoidJumpStartsTheKillClockOfACrewMemberLeftOutsideTheShip()
    {
        Rooms.JoinOfflineRoom();
        PhotonNetwork.NetworkingClient.LoadBalancingPeer.RoundTripTime = 50;
        var ship = new GameObject("PlayerShip").AddComponent<PlayerShip>();
        ship.ShipGenerationProperties.activeAreaRadius = 50f;
        var crew = new GameObject("Crew");
        crew.SetActive(false);
        crew.AddComponent<Player>();
        crew.transform.SetParent(ship.transform);
        new GameObject("Gameplay").AddComponent<GameplayManager>().currentShip = ship;
        var playerObject = new GameObject("LocalPlayer");
        playerObject.AddComponent<PhotonView>();
        var hud = new GameObject("Hud").AddComponent<LocalPlayerHudReference>();
        hud.OxygenCanvasParent = hud.gameObject.AddComponent<Canvas>();
        var player = playerObject.AddComponent<LocalPlayer>();
        player._hudReference = hud;
        player.MyHealth = 100;
        playerObject.AddComponent<EvaHandler>();
        // At x = 30 the player starts inside the 50 radius, so the first frame runs with the
        // player in range.
        playerObject.transform.position = new Vector3(30f, 0f, 0f);
        Player died = null;
        LocalPlayer.OnDied.Subscribe(p => died = p);
        Engine.RunFrames(1);

        // A separate ship enters stable void travel. After 180 frames the player is moved to x =
        // 5000, and death is expected within 150 more frames, 330 after the jump in all.
        new GameObject("Jumper").AddComponent<PlayerControlledShip>().SetVoidJumpState(new VoidJumpTravellingStable());
        Engine.RunFrames(180);
        playerObject.transform.position = new Vector3(5000f, 0f, 0f);
        Engine.RunFrames(150);
        Assert.Same(player, died);
    }

    /// <summary>
    /// Implements both interfaces with no members of its own, so each instance serves only as an
    /// identity for map requests and cursor requests.
    /// </summary>
    private class MenuSource : IInputActionMapRequest, IShowCursorSource
    {
    }

    [Fact]
    public void InputRequestsSwitchTheMapsByTheTopRequestShowTheCursorAndKeepRebinds()
    {
        var asset = ScriptableObject.CreateInstance<InputActionAsset>();
        // A minimal asset: one gameplay action bound to the left mouse button and one UI action.
        // It is registered so the service finds the Fire reference at its asset path.
        var fire = asset.AddActionMap(InputService.INPUTMAP_GAMEPLAY).AddAction("Fire", binding: "<Mouse>/leftButton");
        asset.AddActionMap(InputService.INPUTMAP_UI).AddAction("Submit", binding: "<Keyboard>/enter");
        var references = ScriptableObject.CreateInstance<InputActionReferences>();
        references.Fire = ScriptableObject.CreateInstance<InputActionReference>();
        references.Fire.Set(fire);
        Resources.Register(InputService.INPUT_ACTION_ASSET_PATH, references);
        // Clearing the singleton makes Instance build a new service against the registered
        // resources. Initialize is a routine that is run to the end before IsReady is checked.
        InputService._instance = null;
        var input = InputService.Instance;
        Routines.RunToEnd(input.Initialize());
        Assert.True(input.IsReady());

        var hud = new MenuSource();
        var menu = new MenuSource();
        // The later UI request from the menu takes effect: UI on, gameplay off. Removing it falls
        // back to the hud's gameplay request.
        InputActionMapRequests.AddOrChangeRequest(hud, InputStateRequestType.GAMEPLAY);
        InputActionMapRequests.AddOrChangeRequest(menu, InputStateRequestType.UI);
        Assert.True(asset.FindActionMap(InputService.INPUTMAP_UI).enabled);
        Assert.False(asset.FindActionMap(InputService.INPUTMAP_GAMEPLAY).enabled);
        InputActionMapRequests.RemoveRequest(menu);
        Assert.True(asset.FindActionMap(InputService.INPUTMAP_GAMEPLAY).enabled);
        Assert.False(asset.FindActionMap(InputService.INPUTMAP_UI).enabled);

        // With no other source asking, showing and then hiding the cursor from one source switches
        // Cursor.visible on and then off.
        CursorUtility.ShowCursor(menu, true);
        Assert.True(Cursor.visible);
        CursorUtility.ShowCursor(menu, false);
        Assert.False(Cursor.visible);

        // First, ResetAllKeyBinds undoes a saved override and gives back the mouse path. Then an
        // override is saved, removed from the action and brought back by LoadCustomKeybinds, so
        // saved binds outlast RemoveAllBindingOverrides.
        fire.ApplyBindingOverride("<Keyboard>/space");
        input._inputKeyBinding.SaveCustomKeybinds();
        input.ResetAllKeyBinds();
        Assert.Equal("<Mouse>/leftButton", fire.bindings[0].effectivePath);
        fire.ApplyBindingOverride("<Keyboard>/space");
        input._inputKeyBinding.SaveCustomKeybinds();
        fire.RemoveAllBindingOverrides();
        input._inputKeyBinding.LoadCustomKeybinds();
        Assert.Equal("<Keyboard>/space", fire.bindings[0].effectivePath);
        input.Shutdown();
    }

    [Fact]
    public void InputConfigTableChangesTheStateOfEachListedAction()
    {
        var asset = ScriptableObject.CreateInstance<InputActionAsset>();
        var fire = asset.AddActionMap(InputService.INPUTMAP_GAMEPLAY).AddAction("Fire", binding: "<Mouse>/leftButton");
        var references = ScriptableObject.CreateInstance<InputActionReferences>();
        references.Fire = ScriptableObject.CreateInstance<InputActionReference>();
        references.Fire.Set(fire);
        Resources.Register(InputService.INPUT_ACTION_ASSET_PATH, references);
        InputService._instance = null;
        var input = InputService.Instance;
        Routines.RunToEnd(input.Initialize());

        var table = input.InputActionsGameConfigTable;
        // The entry id joins the map and action names as Gameplay/Fire. ChangeState must disable
        // Fire for Inactive and enable it for Active.
        table.list.Add(new InputActionsGameConfigTable.InputActionEntry { Id = "Gameplay/Fire", Active = InputStateRequestType.Active });
        fire.Enable();
        table.ChangeState(InputStateRequestType.Inactive);
        Assert.False(fire.enabled);
        table.ChangeState(InputStateRequestType.Active);
        Assert.True(fire.enabled);
        input.Shutdown();
    }

    /// <summary>
    /// Creates a HullManager and a terminal module with its power drain, defect system and mediator
    /// on an inactive object. It wires up the switch, screen and offline image, activates the
    /// object and runs one frame. Callers still have to turn the terminal on with its power switch.
    /// </summary>
    private static TerminalModuleMediator PoweredTerminal()
    {
        new GameObject("Hull").AddComponent<HullManager>();
        var terminalObject = new GameObject("Terminal");
        terminalObject.SetActive(false);
        terminalObject.AddComponent<PhotonView>();
        var module = terminalObject.AddComponent<TerminalModule>();
        module.PowerDrain = terminalObject.AddComponent<Gameplay.Power.PowerDrain>();
        module.DefectSystem = terminalObject.AddComponent<Gameplay.Defects.DefectSystem>();
        var mediator = terminalObject.AddComponent<TerminalModuleMediator>();
        mediator.powerSwitch = new GameObject("PowerSwitch").AddComponent<SwitchClicker>();
        mediator.clicker = new GameObject("Screen").AddComponent<ClickerInteractable>();
        mediator.offlineImage = new GameObject("Offline");
        terminalObject.SetActive(true);
        Engine.RunFrames(1);
        return mediator;
    }

    [Fact]
    public void TerminalPowersFromItsSwitchAndOpensOrLeavesOnClickOnlyWhilePowered()
    {
        var mediator = PoweredTerminal();
        var module = mediator.Module;
        var occupied = new List<bool>();
        using var onTerminal = MessageHub.GlobalInstance.Subscribe<bool>(StationEvents.SetTerminalOccupiedEvent, occupied.Add);

        // A full click before the switch is used must not open the terminal.
        mediator.clicker.StartClick();
        mediator.clicker.EndClick();
        Assert.Same(mediator.GetComponent<TerminalModule>(), module);
        Assert.False(mediator.IsTerminalOpen);

        // The switch takes a start and end click. Afterwards the module is on, the offline image
        // is hidden, and the screen opens on StartClick alone.
        mediator.powerSwitch.StartClick();
        mediator.powerSwitch.EndClick();
        Assert.True(module.IsOn);
        Assert.False(mediator.offlineImage.activeSelf);
        mediator.clicker.StartClick();
        Assert.True(mediator.IsTerminalOpen);

        // A second StartClick on the open screen leaves it. The occupied event fired true on
        // opening and false on leaving, and nothing for the click made while unpowered.
        mediator.clicker.EndClick();
        mediator.clicker.StartClick();
        Assert.False(mediator.IsTerminalOpen);
        Assert.Equal(new[] { true, false }, occupied);
    }

    [Fact]
    public void LeavingATerminalGivesThePlayerBackTheAimThatUsingItTookAway()
    {
        Engine.Reset();
        var locomotion = new GameObject("Crewman").AddComponent<CustomCharacterLocomotion>();
        var aim = locomotion.AddAbility<AimAbility>();
        var terminal = locomotion.AddAbility<TerminalControls>();
        // Manual start, so the ability begins only from the StartAbility call below.
        terminal.StartType = Opsive.UltimateCharacterController.Character.Abilities.Ability.AbilityStartType.Manual;
        Engine.RunFrames(1);

        // While terminal controls run, aiming is disabled. Force-stopping the terminal ability
        // must enable aiming again.
        Assert.True(terminal.StartAbility());
        Assert.False(aim.enabled);
        terminal.ForceStopAbility(true);
        Assert.True(aim.enabled);
    }

    [Fact]
    public void MixSwitchesToTheTerminalSnapshotWhileThePlayerWorksAtATerminal()
    {
        var mix = new GameObject("Mix");
        mix.SetActive(false);
        var snapshots = mix.AddComponent<SnapshotController>();
        // Each private trigger field gets its own component. They are assigned while the object is
        // inactive, so they are in place before the controller's Awake runs.
        foreach (var trigger in new[] { "airLossParameterTrigger", "inSpaceParameterTrigger", "controllingTurretTrigger" })
        {
            SetField(snapshots, trigger, mix.AddComponent<StudioGlobalParameterTrigger>());
        }
        var terminalSnapshot = mix.AddComponent<StudioEventEmitter>();
        terminalSnapshot.EventReference = new EventReference { Path = "snapshot:/InsideTerminal" };
        SetField(snapshots, "insideTerminal", terminalSnapshot);
        mix.SetActive(true);
        var mediator = PoweredTerminal();

        // Power on, then open the screen: the InsideTerminal snapshot must play while the terminal
        // is open and stop once a second click leaves it.
        mediator.powerSwitch.StartClick();
        mediator.clicker.StartClick();
        Assert.True(terminalSnapshot.IsPlaying());
        mediator.clicker.StartClick();
        Assert.False(terminalSnapshot.IsPlaying());
    }

    [Fact]
    public void ADoorRecordsThePressureGapBetweenItsTwoSides()
    {
        new GameObject("Hull").AddComponent<HullManager>();
        var doorObject = new GameObject("Door");
        doorObject.SetActive(false);
        var actor = doorObject.AddComponent<DoorActor>();
        actor.airFlowAudioEmitter = doorObject.AddComponent<ParameterAudioEmitter>();
        actor._atmospherePointA = new GameObject("Inside").AddComponent<AtmospherePoint>();
        // Inside holds 100 moles and outside 20. After one frame the stored gap must be 100 − 20 =
        // 80, to three places, which is side A minus side B.
        actor._atmospherePointA.SetMoles(100f);
        actor._atmospherePointB = new GameObject("Outside").AddComponent<AtmospherePoint>();
        actor._atmospherePointB.SetMoles(20f);
        doorObject.SetActive(true);

        Engine.RunFrames(1);
        Assert.Equal(80f, actor._lastFramePressureDiff, 3);
    }

    [Fact]
    public void AirlockPanelPressurizesToTheShipHoldingTheDoorsShutAndTheLockSwitchLocksThem()
    {
        Rooms.JoinOfflineRoom();
        var airlockObject = new GameObject("Airlock");
        airlockObject.SetActive(false);
        airlockObject.AddComponent<PhotonView>();
        airlockObject.AddComponent<AirlockController>();
        var airlock = airlockObject.AddComponent<Airlock>();
        // Local helper that creates a door of the given type under the airlock. Only the interior
        // door is kept for the asserts.
        AirlockDoor Door(AirlockDoorType type)
        {
            var door = new GameObject(type.ToString()).AddComponent<AirlockDoor>();
            door.airlockDoorType = type;
            door.transform.SetParent(airlockObject.transform);
            return door;
        }
        var inner = Door(AirlockDoorType.Interior);
        Door(AirlockDoorType.Exterior);
        airlock.airlockAtmospherePoint = new GameObject("AirlockAir").AddComponent<RoomPoint>();
        airlock.shipAtmospherePoint = new GameObject("ShipAir").AddComponent<RoomPoint>();
        // The ship side starts at MAX_PRESSURE, and the airlock point is left at its default.
        airlock.shipAtmospherePoint.Atmosphere.pressure = Atmosphere.MAX_PRESSURE;
        var panel = new GameObject("Panel").AddComponent<AirlockButtonPanel>();
        panel.toggleInnerDoorButton = new GameObject("Inner").AddComponent<ClickerInteractable>();
        panel.toggleOuterDoorButton = new GameObject("Outer").AddComponent<ClickerInteractable>();
        panel.pressurizationSwitch = new GameObject("Pressurize").AddComponent<SwitchClicker>();
        panel.doorLockSwitch = new GameObject("Lock").AddComponent<SwitchClicker>();
        airlock.buttonPanels = new[] { panel };
        airlockObject.SetActive(true);
        Engine.RunFrames(1);

        // The pressurization switch starts filling. After 20 frames filling is still running and
        // the inner door button is refused.
        panel.pressurizationSwitch.StartClick();
        Engine.RunFrames(20);
        Assert.True(airlock.IsPressurizing);
        panel.toggleInnerDoorButton.StartClick();
        Assert.False(inner.IsOpen);

        // After 200 more frames filling has stopped and Pressure reads 1 to two places, so the
        // same button now opens the inner door.
        Engine.RunFrames(200);
        Assert.False(airlock.IsPressurizing);
        Assert.Equal(1f, airlock.Pressure, 2);
        panel.toggleInnerDoorButton.StartClick();
        Assert.True(inner.IsOpen);

        // With the lock switch on, a further press leaves the inner door open and sets its safety
        // flag.
        panel.doorLockSwitch.StartClick();
        panel.toggleInnerDoorButton.StartClick();
        Assert.True(inner.IsOpen);
        Assert.True(inner.IsSafetyOn);
    }

    [Fact]
    public void UpgradeRequestQueuesOneUpgradeOfTheModuleAndRefusesASecondWhileItRuns()
    {
        Rooms.JoinOfflineRoom();
        var builderObject = new GameObject("Builder");
        builderObject.AddComponent<PhotonView>();
        var builder = builderObject.AddComponent<BuildProcessController>();
        var socket = new GameObject("Socket").AddComponent<BuildSocket>();
        var moduleObject = new GameObject("Module");
        moduleObject.transform.SetParent(socket.transform);
        // The module's view is given an allocated id before the module is added.
        PhotonNetwork.AllocateViewID(moduleObject.AddComponent<PhotonView>());
        var module = moduleObject.AddComponent<TerminalModule>();
        module.PowerDrain = moduleObject.AddComponent<Gameplay.Power.PowerDrain>();
        module.DefectSystem = moduleObject.AddComponent<Gameplay.Defects.DefectSystem>();
        Engine.RunFrames(1);
        var started = new List<BuildProcess>();
        builder.BuildStart += started.Add;

        // The first request succeeds, a repeat for the same module is refused while the first
        // runs, and null is refused. Only one BuildStart fired, and it carried an UpgradeProcess
        // for this module.
        Assert.True(builder.TryUpgradeModule(module));
        Assert.False(builder.TryUpgradeModule(module));
        Assert.False(builder.TryUpgradeModule(null));

        var upgrade = Assert.IsType<UpgradeProcess>(Assert.Single(started));
        Assert.Same(module, upgrade.Module);
        Assert.True(builder.IsUpgradingModule(module));
    }

    [Fact]
    public void PlayerLookingAtAShipButtonInReachHighlightsItEachFrame()
    {
        Rooms.JoinOfflineRoom();
        new GameObject("Gameplay").AddComponent<GameplayManager>();
        var shipObject = new GameObject("Ship");
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<PlayerControlledShip>();
        var playerObject = new GameObject("LocalPlayer");
        playerObject.SetActive(false);
        playerObject.transform.SetParent(ship.transform);
        playerObject.AddComponent<PhotonView>();
        var locomotion = playerObject.AddComponent<CustomCharacterLocomotion>();
        playerObject.AddComponent<PlayerParameters>();
        var player = playerObject.AddComponent<LocalPlayer>();
        player.Locomotion = locomotion;
        playerObject.SetActive(true);
        var interact = new global::EnvironmentInteract();
        locomotion.Abilities = new Opsive.UltimateCharacterController.Character.Abilities.Ability[] { interact };
        new GameObject("MainCamera") { tag = "MainCamera" }.AddComponent<Camera>();
        var button = new GameObject("Button").AddComponent<ClickerInteractable>();
        button.isClickable = true;
        // Both buttons lie straight ahead on +z, one at 2 units and one at 9. The far one is added
        // to the ship's list first, so picking the near button does not depend on list order.
        button.transform.position = new Vector3(0f, 0f, 2f);
        var farButton = new GameObject("FarButton").AddComponent<ClickerInteractable>();
        farButton.isClickable = true;
        farButton.transform.position = new Vector3(0f, 0f, 9f);
        ship.interactionPointsList.Add(farButton);
        ship.interactionPointsList.Add(button);
        new GameObject("Raycaster").AddComponent<PlayerRaycastUpdater>().Player = player;

        // After two frames the button at 2 is highlighted and held as the current interactable,
        // and the button at 9 is not.
        Engine.RunFrames(2);

        Assert.True(button.Activated);
        Assert.False(farButton.Activated);
        Assert.Same(button, interact.currentInteractable);
    }

    [Fact]
    public void SettingASectorEnvironmentActiveShowsItsThemeAndVolumesAndHidesThePreviousOne()
    {
        // Each theme gets a location name and one fresh volume profile.
        EnvironmentTheme Theme(string location)
        {
            var theme = ScriptableObject.CreateInstance<EnvironmentTheme>();
            theme.LocationName = location;
            theme.VolumeProfiles = new[] { ScriptableObject.CreateInstance<UnityEngine.Rendering.VolumeProfile>() };
            return theme;
        }
        var nebula = EnvironmentFactory.Instantiate(new GameSessionSector(), Theme("Nebula"));
        var riftTheme = Theme("Rift");
        var rift = EnvironmentFactory.Instantiate(new GameSessionSector(), riftTheme);

        // Nebula is activated, then rift. The later one must carry the ENV_PARENT_NAME name and be
        // shown, while the earlier one is hidden.
        EnvironmentFactory.SetAsActive(nebula);
        EnvironmentFactory.SetAsActive(rift);

        Assert.Equal(EnvironmentFactory.ENV_PARENT_NAME, rift.GetGameObject().name);
        Assert.False(nebula.GetGameObject().activeSelf);
        Assert.True(rift.GetGameObject().activeSelf);
        // The global Volume under the rift's sector parent must use the theme's first profile as
        // its shared profile, the same object.
        var volume = rift.SectorObjectParent.GetComponentInChildren<UnityEngine.Rendering.Volume>();
        Assert.True(volume.isGlobal);
        Assert.Same(riftTheme.VolumeProfiles[0], volume.sharedProfile);
    }

    [Fact]
    public void FireHitOnThePlayerPlaysTheFireOverlayWithTheDamagePulse()
    {
        var character = new GameObject("PlayerCharacter");
        var health = character.AddComponent<CustomCharacterHealth>();
        // Health is 100, so the 20-point fire hit below is 20 / 100 = 0.2, the intensity the HUD
        // is expected to show.
        health.CharacterAttribute = new Opsive.UltimateCharacterController.Traits.Attribute("Health", 100f);
        var fire = ScriptableObject.CreateInstance<Gameplay.Damage.DamageType>();
        var hudObject = new GameObject("IncomingDamage");
        hudObject.SetActive(false);
        var hud = hudObject.AddComponent<HUD_PlayerIncomingDamage>();
        hud._fireDamageType = fire;
        hud.fireMaterial = new Material(Shader.Find("HUD/Fire"));
        hud.gizmoGroup = new GameObject("Overlays");
        hudObject.SetActive(true);
        Engine.RunFrames(1);

        // A hit with no attacker at the origin. One frame later the fire coroutine has started and
        // the damage effect is shown.
        health.ApplyHitDamage(20f, null, fire, Vector3.zero, Quaternion.identity);
        Engine.RunFrames(1);

        Assert.NotNull(hud._fireCoroutine);
        Assert.True(hud.showDamageEffect);
        Assert.Equal(0.2f, hud.currentShownDamageIntensity, 2);
    }

    [Fact]
    public void AHeavyHitAfterALightOneReplacesTheLightHitsOverlay()
    {
        Engine.Reset();
        var health = new GameObject("PlayerCharacter").AddComponent<CustomCharacterHealth>();
        health.CharacterAttribute = new Opsive.UltimateCharacterController.Traits.Attribute("Health", 100f);
        var physical = ScriptableObject.CreateInstance<Gameplay.Damage.DamageType>();
        var hudObject = new GameObject("IncomingDamage");
        hudObject.SetActive(false);
        var hud = hudObject.AddComponent<HUD_PlayerIncomingDamage>();
        hud._physicalDamageType = physical;
        hud.gizmoGroup = new GameObject("Overlays");
        var minor = new GameObject("MinorHit");
        var major = new GameObject("MajorHit");
        // One minor effect, one major effect and an empty medium list. Physical effects last 5
        // seconds, with a linear falloff from 1 at 0 to 0 at 5.
        hud.minorPhysicalDamageEffects = new List<GameObject> { minor };
        hud.mediumPhysicalDamageEffects = new List<GameObject>();
        hud.majorPhysicalDamageEffects = new List<GameObject> { major };
        hud.DurationOfPhysical = 5f;
        hud.PhysicalFallOff = AnimationCurve.Linear(0f, 1f, 5f, 0f);
        hudObject.SetActive(true);
        Engine.RunFrames(1);

        // A 2-point hit, 2% of 100 health, shows the minor effect. The 40-point hit that follows
        // must show the major effect and hide the minor one, replacing the lighter overlay instead
        // of adding to it.
        health.ApplyHitDamage(2f, null, physical, Vector3.zero, Quaternion.identity);
        Engine.RunFrames(1);
        Assert.True(minor.activeSelf);
        health.ApplyHitDamage(40f, null, physical, Vector3.zero, Quaternion.identity);
        Engine.RunFrames(1);

        Assert.True(major.activeSelf);
        Assert.False(minor.activeSelf);
    }
}
