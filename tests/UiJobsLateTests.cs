using System.Threading;
using Cinemachine;
using Gameplay.Carryables;
using Photon.Pun;
using SYSALIN.Input;
using UI.Core.Audio;
using UnityEngine;
using Opsive.UltimateCharacterController.Traits;
using UnityEngine.InputSystem;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// Ui-code-client-root jobs 27 to 52 that need no layout, each from the entry the engine or the
/// player reaches: hazards, metrics, hub flow, ship stations, movement, run progression, weapons,
/// sockets, composite platforms and audio-visual feedback.
/// </summary>
[Collection("Engine")]
public class UiJobsLateTests
{
    static CustomCharacterHealth MakeLocalHealth()
    {
        var character = new GameObject("PlayerCharacter");
        var health = character.AddComponent<CustomCharacterHealth>();
        health.CharacterAttribute = new Opsive.UltimateCharacterController.Traits.Attribute("Health", 100f);
        PhotonNetwork.LocalPlayer.TagObject = health;
        return health;
    }

    /// <summary>
    /// Job 47: one hit is batched and reaches the host by itself half a second after it, with no
    /// explicit send.
    /// </summary>
    [Fact]
    public void AHitsDamageReachesTheHostHalfASecondAfterTheFirstHit()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var health = MakeLocalHealth();
        var actor = PhotonNetwork.LocalPlayer.ActorNumber;
        var distributorObject = new GameObject("ProjectileDamageDistributor");
        distributorObject.AddComponent<PhotonView>();
        var distributor = distributorObject.AddComponent<ProjectileDamageDistributor>();

        distributor.SendDamageToHost(12f, actor, actor);
        Engine.RunFrames(20);
        Assert.Equal(100f, health.CharacterAttribute.Value);
        Engine.RunFrames(20);

        Assert.Equal(88f, health.CharacterAttribute.Value);
        Assert.Empty(distributor.DamageData);
    }

    /// <summary>
    /// Job 49: a networked node instantiated into a generated wreck joins the wreck's node map once
    /// its construction wait is over.
    /// </summary>
    [Fact]
    public void ANetworkedNodeJoinsItsWreckAfterItsConstructionWait()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var wreckObject = new GameObject("CompositeWreck");
        wreckObject.AddComponent<PhotonView>();
        var wreck = wreckObject.AddComponent<CompositeSpacePlatform>();
        wreck.SimulateGeneration();
        var nodeObject = new GameObject("Node5");
        nodeObject.transform.SetParent(wreckObject.transform);
        nodeObject.AddComponent<PhotonView>();
        var node = nodeObject.AddComponent<CompositeSpacePlatformNetworkedNode>();
        node.NodePosition = 5;
        CompositeSpacePlatformNode added = null;
        wreck.OnNodeAdded += n => added = n;

        node.OnPhotonInstantiate(new PhotonMessageInfo(PhotonNetwork.LocalPlayer, 0, node.GetComponent<PhotonView>()));
        Engine.RunFrames(1);
        Assert.Null(wreck.GetNode(5));
        Thread.Sleep(2100);
        Engine.RunFrames(1);

        Assert.Same(node, wreck.GetNode(5));
        Assert.Same(node, added);
    }

    /// <summary>
    /// Job 51: a shake raises the virtual camera's noise by its intensity at its frequency, and the
    /// noise falls back to rest once the shake is over.
    /// </summary>
    [Fact]
    public void AShakeRaisesTheCamerasNoiseUntilItEnds()
    {
        Engine.Reset();
        var camera = new GameObject("Camera").AddComponent<CameraShakeEffectController>();
        var vcam = new GameObject("VirtualCamera").AddComponent<CinemachineVirtualCamera>();
        var noise = vcam.AddCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
        camera._cinemachineVirtualCamera = vcam;
        var trigger = new GameObject("Blast").AddComponent<CameraShakeEffectTrigger>();
        trigger.shakeId = "blast";
        trigger.defaultIntensity = 0.5f;
        trigger.defaultFrequency = 3f;
        trigger.duration = 0.5f;

        trigger.TriggerCameraShake();
        Engine.RunFrames(1);
        Assert.True(noise.m_AmplitudeGain > 1.2f);
        Assert.Equal(3f, noise.m_FrequencyGain);

        Engine.RunFrames(40);
        Assert.Equal(1f, noise.m_AmplitudeGain);
    }

    /// <summary>
    /// Job 51: a button given a hover and a click sound plays the click sound when clicked, and its
    /// label stops taking the pointer.
    /// </summary>
    [Fact]
    public void AClickedButtonPlaysItsClickSound()
    {
        Engine.Reset();
        var button = new Button();
        button.Add(new Label("Play"));
        var hover = new UIAudioEventRef { SoundType = UIAudioEventRef.ESoundType.Hover, Key = "hover", EventName = "event:/UI/Hover" };
        var click = new UIAudioEventRef { SoundType = UIAudioEventRef.ESoundType.Click, Key = "click", EventName = "event:/UI/Click" };
        UIAudioProvider.AddSoundAction(button, hover);
        UIAudioProvider.AddSoundAction(button, click);
        var clickSound = FMODUnity.RuntimeManager.GetEventDescription("event:/UI/Click");
        clickSound.getInstanceList(out var before);

        using (ClickEvent evt = ClickEvent.GetPooled())
        {
            evt.target = button;
            button.SendEvent(evt);
        }

        clickSound.getInstanceList(out var after);
        Assert.Equal(before.Length + 1, after.Length);
        Assert.Equal(PickingMode.Ignore, button.Q<Label>().pickingMode);
    }

    /// <summary>
    /// Job 42: holding the seat's clicker until the hold action performs takes the free seat over
    /// Photon (the master hands the seat's view to the player); a second hold on a taken seat is
    /// refused and the seat stays with its holder.
    /// </summary>
    [Fact]
    public void HoldingASeatsClickerTakesTheFreeSeatAndATakenSeatIsRefused()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var hold = new InputAction("HoldAction", InputActionType.Button, "<Keyboard>/e");
        var references = ScriptableObject.CreateInstance<InputActionReferences>();
        references.HoldAction = ScriptableObject.CreateInstance<InputActionReference>();
        references.HoldAction.Set(hold);
        Resources.Register(InputService.INPUT_ACTION_ASSET_PATH, references);
        InputService._instance = null;
        Routines.RunToEnd(InputService.Instance.Initialize());
        hold.Enable();
        var seat = new GameObject("HelmSeat");
        seat.SetActive(false);
        var view = seat.AddComponent<PhotonView>();
        view.OwnershipTransfer = OwnershipOption.Request;
        var chair = seat.AddComponent<TakeoverChair>();
        chair._playerCarryableCarrier = seat.AddComponent<Carrier>();
        var clickerObject = new GameObject("SeatClicker");
        clickerObject.transform.SetParent(seat.transform);
        chair.Clicker = clickerObject.AddComponent<HoldClickerInteractable>();
        seat.SetActive(true);
        Engine.RunFrames(1);
        var occupied = 0;
        chair.ChairOccupied += () => occupied++;

        chair.Clicker.StartClick();
        hold.Trigger(1f);

        Assert.Same(PhotonNetwork.LocalPlayer, view.Owner);
        Assert.Equal(1, occupied);
        Assert.True(chair.isUsing);

        hold.Trigger(0f);
        chair.Clicker.StartClick();
        hold.Trigger(1f);
        Assert.Same(PhotonNetwork.LocalPlayer, view.Owner);
        Assert.Equal(1, occupied);
    }

    /// <summary>
    /// Job 42: a long-press switch left alone never reaches its threshold; held for its hold time,
    /// it reaches it once.
    /// </summary>
    [Fact]
    public void ALongPressSwitchReachesItsThresholdOnlyWhenHeldForItsHoldTime()
    {
        Engine.Reset();
        var clicker = new GameObject("PowerSwitch").AddComponent<Interactions.LongPressSwitchClicker>();
        clicker._autoCompleteThreshold = 0.9f;
        clicker.OnResetReached = new UnityEngine.Events.UnityEvent();
        var reached = 0;
        clicker.OnAutoCompleteThresholdReached += () => reached++;

        Engine.RunFrames(120);
        Assert.Equal(0, reached);

        clicker.StartClick();
        Engine.RunFrames(90);
        Assert.Equal(1, reached);
    }

    /// <summary>
    /// A sector edge as the scene holds it: registers its sphere with the controller.
    /// </summary>
    class SectorEdge : IPlayableAreaDefiner
    {
        public PlayableArea PlayableAreaDefinition { get; } = new PlayableArea { Center = Vector3.zero, Radius = 10f, Bounciness = 0.5f };
    }

    /// <summary>
    /// Job 43: a ship flying out past the playable sphere's edge is pushed back towards its centre
    /// on the fixed step; a ship inside keeps its velocity.
    /// </summary>
    [Fact]
    public void AShipPastThePlayableEdgeIsPushedBackAndOneInsideIsLeftAlone()
    {
        Engine.Reset();
        var session = new GameObject("GameSessionManager");
        session.AddComponent<PhotonView>();
        session.AddComponent<GameSessionManager>();
        new GameObject("PlayableArea").AddComponent<PlayableAreaController>();
        ((IPlayableAreaDefiner)new SectorEdge()).AddPlayableArea();
        var ship = new GameObject("PlayerShip").transform;
        Opsive.UltimateCharacterController.Character.MovementTypes.Flying.FlyingMovement.transform = ship;

        ship.position = new Vector3(5f, 0f, 0f);
        Opsive.UltimateCharacterController.Character.MovementTypes.Flying.FlyingMovement.Velocity = new Vector3(2f, 0f, 0f);
        Engine.RunFrames(3);
        Assert.Equal(new Vector3(2f, 0f, 0f), Opsive.UltimateCharacterController.Character.MovementTypes.Flying.FlyingMovement.Velocity);

        ship.position = new Vector3(12f, 0f, 0f);
        Engine.RunFrames(3);
        Assert.True(Opsive.UltimateCharacterController.Character.MovementTypes.Flying.FlyingMovement.Velocity.x < 0f);
    }

    /// <summary>
    /// Job 43: the jetpack is refused while a menu is open; with the menu closed it starts, and
    /// holding forward thrust moves the character forward.
    /// </summary>
    [Fact]
    public void TheJetpackWaitsForAClosedMenuAndItsThrustMovesTheCharacter()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        new GameObject("Gameplay").AddComponent<SYSALIN.Game.GameplayManager>();
        var playerObject = new GameObject("LocalPlayer");
        playerObject.SetActive(false);
        playerObject.AddComponent<PhotonView>();
        playerObject.AddComponent<Rigidbody>().isKinematic = true;
        var locomotion = playerObject.AddComponent<CustomCharacterLocomotion>();
        var player = playerObject.AddComponent<SYSALIN.Game.Player.LocalPlayer>();
        player.Locomotion = locomotion;
        var inputs = ScriptableObject.CreateInstance<InputActionReferences>();
        foreach (var name in new[] { "EVAAscend", "EVADescend", "Horizontal", "Vertical", "EVADash" })
        {
            var action = new InputAction(name);
            action.Enable();
            typeof(InputActionReferences).GetField(name).SetValue(inputs, InputActionReference.Create(action));
        }
        player.inputActionReferences = inputs;
        playerObject.SetActive(true);
        var jetpack = locomotion.AddAbility<FlyJetpack>();
        Engine.RunFrames(1);

        player.OnMenuChanged(true);
        Assert.False(locomotion.TryStartAbility(jetpack));
        player.OnMenuChanged(false);
        Assert.True(locomotion.TryStartAbility(jetpack));
        inputs.Vertical.action.Press();
        Engine.RunFrames(30);

        Assert.True(playerObject.transform.position.z > 0.5f);
    }

    /// <summary>
    /// Job 38: a hub flow target (the loadout terminal) puts its marker on the hub flow display once
    /// its interaction info is set, and the display follows the players in the starting zone.
    /// </summary>
    [Fact]
    public void AHubFlowTargetShowsItsMarkerAndTheDisplayCountsThePlayersInTheStartingZone()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var hub = new GameObject("HubQuestManager");
        hub.AddComponent<PhotonView>();
        var quests = hub.AddComponent<Gameplay.Hub.HubQuestManager>();
        var display = new GameObject("HUBFlowDisplay").AddComponent<HUBFlowDisplay>();
        display.questManager = quests;
        var terminal = new GameObject("LoadoutTerminal");
        var info = ScriptableObject.CreateInstance<Client.Player.Interactions.ContextInfo>();
        terminal.AddComponent<Client.Player.Interactions.InteractionProvider>().ContextInfo = info;
        terminal.AddComponent<HubFlowMarkerTarget>().TargetType = EHubFlowMarkerTarget.LoadoutTerminal;

        Engine.RunFrames(2);

        var marker = display.HubFlowMarkers[EHubFlowMarkerTarget.LoadoutTerminal];
        Assert.Same(terminal.transform, marker.MarkerTarget);
        Assert.Same(info, marker.ContextInfo);
        Assert.True(UI.ObjectMarker.ObjectMarkersController.displayModes.ContainsKey(marker));

        quests.SetZonePlayersAmount(3);
        Assert.Equal(3, display.playersInStartingZone);
    }

    /// <summary>
    /// Job 31: an achievement's metric is tracked for the local player: the tracker started with
    /// the game counts it from where it stood, and the game's end stops it counting.
    /// </summary>
    [Fact]
    public void AnAchievementsMetricCountsDuringTheGameAndStopsAtItsEnd()
    {
        Engine.Reset();
        PlayerMetricsController.Local.UnregisterSystem();
        var metric = new PlayerMetricUseJetpackDashLocal();
        var achievement = ScriptableObject.CreateInstance<Achievement>();
        achievement.Source = AchievementSource.LocalMetric;
        achievement.LocalMetric = metric;
        metric.Progress = 4;
        achievement.Activate();
        Assert.Contains(metric, PlayerMetricsController.Local.Metrics);

        new GameObject("MetricTracker").AddComponent<PlayerMetricTracker>();
        Engine.RunFrames(1);
        PlayerEvents.OnLocalPlayerReady?.Invoke();
        PlayerEvents.OnJetpackDash?.Invoke();
        Assert.Equal(5, metric.Progress);

        GameEvents.GameEnding();
        PlayerEvents.OnJetpackDash?.Invoke();
        Assert.Equal(5, metric.Progress);
        Assert.False(metric.IsActive);
        Assert.Empty(PlayerMetricsController.Local.Metrics);
    }

    /// <summary>
    /// Job 28: once the character boards a platform, its irradiation is fed from the platform's
    /// atmosphere on the attribute's update schedule, and its updates stop when it is disabled.
    /// </summary>
    [Fact]
    public void ACharactersIrradiationFollowsTheAtmosphereOfThePlatformItBoards()
    {
        Engine.Reset();
        var platform = new GameObject("Wreck").AddComponent<Gameplay.SpacePlatforms.SpacePlatform>();
        platform.gameObject.AddComponent<RoomAtmosphereController>();
        platform.Atmosphere = new Gameplay.Atmosphere.AtmosphereValues { Irradiation = 2f };
        var character = new GameObject("Character");
        character.SetActive(false);
        var attributes = character.AddComponent<AttributeManager>();
        attributes.Attributes = new[] { new Opsive.UltimateCharacterController.Traits.Attribute("Irradiation", 0f) };
        character.AddComponent<PhotonView>();
        var locomotion = character.AddComponent<CustomCharacterLocomotion>();
        character.AddComponent<SYSALIN.Game.Player.PlayerParameters>();
        var player = character.AddComponent<SYSALIN.Game.Player.Player>();
        player.Locomotion = locomotion;
        var trackerObject = new GameObject("AtmosphereTracker");
        trackerObject.transform.SetParent(character.transform);
        trackerObject.AddComponent<CharacterAtmosphericDataTracker>();
        var irradiation = character.AddComponent<CharacterIrradiation>();
        irradiation.AtmosphereIrradiationIntakeMultiplier = 1.5f;
        irradiation.EnvironmentAttributeUpdateInterval = 0.25f;
        character.SetActive(true);
        Engine.RunFrames(1);

        player.SetConnectedSpacePlatform(3, platform);
        Engine.RunFrames(20);
        Assert.Equal(3f, attributes.GetAttribute("Irradiation").RecoverRate);

        irradiation.enabled = false;
        platform.Atmosphere = new Gameplay.Atmosphere.AtmosphereValues { Irradiation = 4f };
        Engine.RunFrames(20);
        Assert.Equal(3f, attributes.GetAttribute("Irradiation").RecoverRate);
    }

    /// <summary>
    /// Job 28: a platform's radiation that falls to zero holds the character's irradiation, and one
    /// that then turns negative makes it recover again.
    /// </summary>
    [Fact]
    public void ACharactersIrradiationRecoversWhenThePlatformsRadiationTurnsNegativeAfterZero()
    {
        Engine.Reset();
        var platform = new GameObject("Wreck").AddComponent<Gameplay.SpacePlatforms.SpacePlatform>();
        platform.gameObject.AddComponent<RoomAtmosphereController>();
        platform.Atmosphere = new Gameplay.Atmosphere.AtmosphereValues { Irradiation = 0f };
        var character = new GameObject("Character");
        character.SetActive(false);
        var attributes = character.AddComponent<AttributeManager>();
        attributes.Attributes = new[] { new Opsive.UltimateCharacterController.Traits.Attribute("Irradiation", 0f) };
        character.AddComponent<PhotonView>();
        var locomotion = character.AddComponent<CustomCharacterLocomotion>();
        character.AddComponent<SYSALIN.Game.Player.PlayerParameters>();
        var player = character.AddComponent<SYSALIN.Game.Player.Player>();
        player.Locomotion = locomotion;
        var trackerObject = new GameObject("AtmosphereTracker");
        trackerObject.transform.SetParent(character.transform);
        trackerObject.AddComponent<CharacterAtmosphericDataTracker>();
        var irradiation = character.AddComponent<CharacterIrradiation>();
        irradiation.AtmosphereIrradiationIntakeMultiplier = 1.5f;
        irradiation.EnvironmentAttributeUpdateInterval = 0.25f;
        character.SetActive(true);
        Engine.RunFrames(1);

        player.SetConnectedSpacePlatform(3, platform);
        Engine.RunFrames(20);
        Assert.False(attributes.GetAttribute("Irradiation").AutoUpdate);

        platform.Atmosphere = new Gameplay.Atmosphere.AtmosphereValues { Irradiation = -2f };
        Engine.RunFrames(20);
        Assert.Equal(3f, attributes.GetAttribute("Irradiation").RecoverRate);
        Assert.True(attributes.GetAttribute("Irradiation").AutoUpdate);
    }

    /// <summary>
    /// Job 48: pressing the relic destruction button with a relic in the socket starts the socket's
    /// clear: after the pre-destroy wait the socket lets the relic go and the relic is destroyed
    /// over the network, leaving the socket (and nothing logged); the button springs back.
    /// </summary>
    [Fact]
    public void PressingTheRelicDestructionButtonStartsTheSocketsClear()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        new GameObject("CarrierOperations").AddComponent<PhotonView>().gameObject.AddComponent<CarrierOperationController>();
        new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        GameAssets.S = ScriptableObject.CreateInstance<GameAssets>();
        GameAssets.S.objectDestroyedParticles = new GameObject("Destroyed particles");
        GameAssets.S.objectDestroyedParticles.AddComponent<ParticleSystem>();
        GameAssets.S.carryableDestroySFX = new FMODUnity.EventReference { Path = "event:/SFX/CarryableDestroy" };
        var socketObject = new GameObject("RelicSocket");
        socketObject.SetActive(false);
        socketObject.AddComponent<PhotonView>().ViewID = 40;
        var socket = socketObject.AddComponent<SYSALIN.Ship.Hull.ModSocket>();
        socket._carrier = socketObject.AddComponent<Carrier>();
        socket.CarryablesSocketActor = socketObject.AddComponent<SYSALIN.Client.Ship.Interactions.CarryablesSocketActor>();
        var controller = socketObject.AddComponent<RelicSocketController>();
        controller.RelicSocket = socket;
        controller.DestroyRelicTrigger = new ChangeResponsiveBool();
        socketObject.SetActive(true);
        Engine.RunFrames(1);
        var relicObject = new GameObject("Relic");
        relicObject.AddComponent<PhotonView>().ViewID = 41;
        var relic = relicObject.AddComponent<SYSALIN.Objects.CarryableObject>();
        socket.TryInsertCarryable(relic);
        Assert.Same(relic, socket.Payload);

        Assert.False(relic.IsPlaced);

        var logs = new System.Collections.Generic.List<string>();
        void Collect(string message, string stack, LogType type) => logs.Add(type + " " + message);
        Application.logMessageReceived += Collect;
        try
        {
            controller.DestroyRelicTrigger.Set(true);
            Engine.RunFrames(60);
            Assert.False(relic.IsPlaced);
            Assert.False(controller.DestroyRelicTrigger.Value);
            Engine.RunFrames(90);
        }
        finally
        {
            Application.logMessageReceived -= Collect;
        }

        Assert.True(relic.IsPlaced);
        Assert.True(relic == null);
        Assert.True(socket.Payload == null);
        Assert.True(socketObject != null);
        Assert.Empty(logs);
    }

    // A networked node destroyed while its wreck lives on leaves the wreck setting up the loot
    // locations of the nodes added after it.
    [Fact]
    public void ANodeDestroyedWhileItsWreckLivesLeavesLaterNodesLootSetUp()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var wreckObject = new GameObject("CompositeWreck");
        wreckObject.AddComponent<PhotonView>();
        var wreck = wreckObject.AddComponent<CompositeSpacePlatform>();
        wreck.SimulateGeneration();
        var lostNode = new GameObject("Node1").AddComponent<CompositeSpacePlatformNetworkedNode>();
        lostNode.transform.SetParent(wreckObject.transform);
        lostNode.Platform = wreck;
        Object.Destroy(lostNode.gameObject);
        Engine.RunFrames(1);

        var node = new GameObject("Node2").AddComponent<CompositeSpacePlatformNetworkedNode>();
        node.transform.SetParent(wreckObject.transform);
        node.NodePosition = 2;
        var location = new GameObject("LootSpot").AddComponent<Gameplay.Loot.LootSpawnLocation>();
        location.transform.SetParent(node.transform);
        wreck.AddNode(node);

        Assert.Contains(location, wreck.SelectNodesToSpawnWith.GetLoot(wreck).LootSpawnLocations);
    }
}
