/*
 * Tests of a run started from the hub, plus a scenario completing a quest objective. StartTheGame
 * builds the objects the first scene holds, including the state machine and its states, the
 * managers, the spawn system with a clone tube, and the player prefab. It runs 120 frames and
 * asserts that the game state is reached. RegisterQuest registers a three-sector quest with its
 * containers and the asset loader, and returns the action that undoes this, which each hub test
 * runs in finally. The two hub tests start a quest through HubQuestManager and inspect the session
 * that ClientState then holds. The objective test builds its quest, session and classifier without
 * the state machine.
 */
using System.Collections.Generic;
using Gameplay.Hub;
using Gameplay.Mutators;
using Gameplay.Quests;
using Photon.Pun;
using ResourceAssets;
using SYSALIN.Client;
using SYSALIN.Game;
using SYSALIN.Game.Scenarios;
using SYSALIN.Game.Scenarios.Actions;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.GameLoopStateMachine.GameStates;
using SYSALIN.Space;
using SYSALIN.UI;
using SYSALIN.Utils;
using UnityEngine;
using Xunit;
using Config = SYSALIN.Game.Player.Config;
using LocalPlayer = SYSALIN.Game.Player.LocalPlayer;
using PlayerParameters = SYSALIN.Game.Player.PlayerParameters;
using PlayerStatsComponent = SYSALIN.Game.Player.PlayerStatsComponent;
using SpawnSystem = SYSALIN.Game.Player.SpawnSystem;

/// <summary>
/// The run started from the hub (gameplay job 27 with the mutators of job 28): the new session is
/// made with the crew's mutators and its quest, their effects switched on once it is played; and a
/// scenario completing an objective of that quest (job 26).
/// </summary>
[Collection("Engine")]
public class HubQuestSessionTests
{
    /// <summary>
    /// Scene 1 as the start holds it (the state machine, its states and what GSIngame talks to,
    /// the spawn system with a clone tube and the character prefab), run into the game.
    /// </summary>
    static GameStateMachine StartTheGame()
    {
        // The engine is reset here, so every caller starts from an empty scene.
        Engine.Reset();
        var machine = new GameObject("GameStateMachine").AddComponent<GameStateMachine>();
        // Each state lives on its own child object of the machine; only the loading state is kept,
        // as the start state.
        var loading = AddState<GSLoading>(machine);
        var intro = AddState<GSIntro>(machine);
        AddState<GSLoadingGame>(machine);
        AddState<GSIngame>(machine);
        AddState<GSEndSession>(machine);
        AddState<GSEndTallyScreen>(machine);
        machine.startState = loading;
        // Intro time is cut to half a second so that 120 frames are enough to reach the game.
        intro._introTime = 0.5f;
        // The Photon connector is handed the loading state.
        new GameObject("PhotonConnector").AddComponent<PhotonConnector>().loadingState = loading;
        new GameObject("RSGAssetController").AddComponent<RSGAssetController>();
        new GameObject("PlayerProfileLoader").AddComponent<SYSALIN.Profile.PlayerProfileLoader>();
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
        // The session manager and the spawn system each get a PhotonView on their own object.
        sessionHost.AddComponent<PhotonView>();
        sessionHost.AddComponent<GameSessionManager>();
        var spawnHost = new GameObject("SpawnSystem");
        spawnHost.AddComponent<PhotonView>();
        spawnHost.AddComponent<SpawnSystem>();

        var tubeObject = new GameObject("CloneTube");
        // The tube stays inactive until its entry button and spawn position exist.
        tubeObject.SetActive(false);
        tubeObject.AddComponent<PhotonView>();
        var tube = tubeObject.AddComponent<CloneTube>();
        var button = new GameObject("EntryButton");
        // The collider is added before the HoldClickerInteractable on the same button.
        button.AddComponent<BoxCollider>();
        tube.entryButton = button.AddComponent<HoldClickerInteractable>();
        tube.SpawnPosition = new GameObject("SpawnPosition").transform;
        // The spawn position is a child of the tube.
        tube.SpawnPosition.SetParent(tube.transform);
        tubeObject.SetActive(true);

        // The prefab is named by the character prefab path and kept inactive. Placing it in the
        // DefaultPool's ResourceCache under that name lets Photon instantiate it from the cache
        // instead of from Resources.
        var prefab = new GameObject(Config.PLAYER_CHARACTER_PREFAB_PATH);
        prefab.SetActive(false);
        prefab.AddComponent<PhotonView>();
        var locomotion = prefab.AddComponent<CustomCharacterLocomotion>();
        prefab.AddComponent<PlayerParameters>();
        prefab.AddComponent<PlayerStatsComponent>();
        prefab.AddComponent<Opsive.UltimateCharacterController.Inventory.Inventory>();
        prefab.AddComponent<Opsive.Shared.Input.PlayerInput>();
        // The prefab's model child carries the Animator.
        new GameObject("Model").AddComponent<Animator>().transform.SetParent(prefab.transform);
        prefab.AddComponent<LocalPlayer>().Locomotion = locomotion;
        ((DefaultPool)PhotonNetwork.PrefabPool).ResourceCache[prefab.name] = prefab;

        // 120 frames must carry the machine from loading through the intro to GSIngame, or the
        // assertion fails.
        Engine.RunFrames(120);
        Assert.IsType<GSIngame>(machine.CurrentState);
        return machine;
    }

    static T AddState<T>(GameStateMachine machine) where T : GSBase
    {
        var stateObject = new GameObject(typeof(T).Name);
        stateObject.transform.SetParent(machine.transform);
        return stateObject.AddComponent<T>();
    }

    /// <summary>
    /// A quest asset with three sectors, as the quest container and the loader hold it; the
    /// returned action takes it out of the loader again.
    /// </summary>
    static System.Action RegisterQuest(string questName)
    {
        // Any sector left from earlier is exited before the quest is built.
        SectorController.ExitSector();
        var locations = ScriptableObject.CreateInstance<UniverseLocationContainer>();
        var questAsset = ScriptableObject.CreateInstance<QuestAsset>();
        questAsset.name = questName;
        questAsset.SectorAssets = new List<ScriptableObjectRef>();
        foreach (var name in new[] { "SECTOR-A", "SECTOR-B", "SECTOR-C" })
        {
            // Each sector is registered in the location container before its reference is taken by
            // the same name.
            var sector = ScriptableObject.CreateInstance<Code.Gameplay.Sector>();
            sector.name = name;
            locations.TryRegisterAsset(sector);
            questAsset.SectorAssets.Add(ScriptableObjectRef.GetReferenceImmediate(name));
        }
        // The quest container makes the asset findable by its name.
        QuestAssetContainer.Instance.TryRegisterAsset(questAsset);
        var spawn = new SpawnSector();
        var challenge = new ChallengeSector();
        // The quest and the spawn and challenge sectors are registered with the loader singleton;
        // the returned action unregisters these same three.
        var loader = PELRENIX.DothCore.Assets.DyLoader.instance;
        loader.Register(questAsset);
        loader.Register(spawn);
        loader.Register(challenge);
        return () =>
        {
            loader.Unregister(questAsset);
            loader.Unregister(spawn);
            loader.Unregister(challenge);
            // The cleanup also exits the sector the quest's session may have entered.
            SectorController.ExitSector();
        };
    }

    // Job 27: when the hub starts the quest, the game moves into a new session of it, made with
    // the mutators and the ship the crew picked in the hub: the quest is loaded, the mutators are active and,
    // the session being the one played, a picked mutator's weapon spawn modifier is in its list.
    [Fact]
    public void StartingTheQuestFromTheHubPlaysANewSessionWithTheQuestAndThePickedMutators()
    {
        var machine = StartTheGame();
        // The hub's session is kept to show that starting the quest replaces it.
        var hubSession = ClientState.GameSession;
        var mutatorObject = new GameObject("MUTATOR-BARRAGE");
        var mutator = mutatorObject.AddComponent<Mutator>();
        mutator.GUID = GUIDUnion.Parse("MUTATOR-BARRAGE");
        var modifier = new WeaponSpawnModifierModifyDamageType();
        // The mutator carries a weapon spawn effect whose modifier should reach the session's
        // global list.
        mutatorObject.AddComponent<MutatorEffectModifyWeaponSpawn>().SpawnModifier = modifier;
        MutatorContainer.Instance.TryRegisterAsset(mutator);
        var hubMutators = new GameObject("HubMutatorManager");
        hubMutators.AddComponent<PhotonView>();
        // The hub mutator manager holds the picked mutator before the quest starts.
        hubMutators.AddComponent<HubMutatorManager>().AddMutator(mutator.GUID);
        var shipsObject = new GameObject("HubShipManager");
        shipsObject.AddComponent<PhotonView>();
        var ships = shipsObject.AddComponent<HubShipManager>();
        new GameObject("GameSceneLoader").AddComponent<GameSceneLoader>();
        var hub = new GameObject("HubQuestManager");
        hub.AddComponent<PhotonView>();
        var quests = hub.AddComponent<HubQuestManager>();
        var unregister = RegisterQuest("QUEST-BARRAGE");
        try
        {
            // One frame lets the hub managers start before the ship is picked.
            Engine.RunFrames(1);
            ships.SelectedShipGuid = GUIDUnion.Parse("SHIP-CUTTER");
            int entered = 0;
            // This counts entries into GSIngame, so the test can check that the quest start leads
            // into the game exactly once.
            machine.OnStateChanged += (_, state) => entered += state is GSIngame ? 1 : 0;
            quests.StartQuest(GUIDUnion.Parse("QUEST-BARRAGE").GetAsQuestRef(), HubQuestManager.SessionStartType.Fresh, 42);
            // Two frames carry the quest start into the new session.
            Engine.RunFrames(2);

            var session = ClientState.GameSession;
            Assert.NotSame(hubSession, session);
            Assert.Equal(1, entered);
            Assert.Equal("QUEST-BARRAGE", session.ActiveQuest.Asset.name);
            Assert.Equal(new[] { mutator }, session.ActiveMutators);
            Assert.Equal(GUIDUnion.Parse("SHIP-CUTTER"), session.Ship);
            // The modifier appears only once the effects are switched on for the session being
            // played.
            Assert.Equal(new WeaponSpawnModifier[] { modifier }, session.globalWeaponSpawnModifiers);
            Assert.False(string.IsNullOrEmpty(session.GameSessionID));
        }
        finally
        {
            unregister();
        }
    }

    // Job 27, then a game started again: once the hub quest's session is played, entering the
    // game again through the loading state starts it from its save with a new session id, as
    // only the hub's transition carries its session over.
    [Fact]
    public void AGameEnteredAgainAfterTheHubQuestStartsFromItsSave()
    {
        var machine = StartTheGame();
        var shipsObject = new GameObject("HubShipManager");
        shipsObject.AddComponent<PhotonView>();
        shipsObject.AddComponent<HubShipManager>();
        new GameObject("GameSceneLoader").AddComponent<GameSceneLoader>();
        var hub = new GameObject("HubQuestManager");
        hub.AddComponent<PhotonView>();
        var quests = hub.AddComponent<HubQuestManager>();
        var unregister = RegisterQuest("QUEST-BARRAGE");
        try
        {
            Engine.RunFrames(1);
            quests.StartQuest(GUIDUnion.Parse("QUEST-BARRAGE").GetAsQuestRef(), HubQuestManager.SessionStartType.Fresh, 42);
            // The quest's session is running here, and its id is kept for comparison.
            Engine.RunFrames(2);
            var questSessionId = ClientState.GameSession.GameSessionID;

            // Entering through the loading state instead of the hub gives the game a session with
            // a different id.
            machine.ChangeState<GSLoadingGame>();
            Engine.RunFrames(2);

            Assert.IsType<GSIngame>(machine.CurrentState);
            Assert.NotEqual(questSessionId, ClientState.GameSession.GameSessionID);
        }
        finally
        {
            unregister();
        }
    }

    // Job 26: a scenario's SetObjectiveState completing an objective of the quest in play goes
    // through the quest manager on every client: the objective is completed and a classifier
    // waiting for its completion runs its action.
    [Fact]
    public void AScenarioCompletesAnObjectiveOfTheQuestThroughTheQuestManager()
    {
        Engine.Reset();
        // This test needs only an offline room, not the state machine from StartTheGame.
        Rooms.JoinOfflineRoom();
        var hints = new GameObject("Hints").AddComponent<HintsController>();
        var data = ScriptableObject.CreateInstance<ObjectiveData>();
        data.name = "OBJECTIVE-BEACON";
        data.assetGuid = GUIDUnion.Parse("OBJECTIVE-BEACON");
        // The objective starts as ongoing and spans two sectors.
        var objective = new Objective { Asset = data, State = ObjectiveState.Ongoing, ObjectiveSectors = new List<GameSessionSector> { new GameSessionSector("Staging", 0), new GameSessionSector("Wreck", 1) } };
        var questAsset = ScriptableObject.CreateInstance<QuestAsset>();
        questAsset.assetGuid = GUIDUnion.Parse("QUEST-BEACON");
        var quest = new Quest { Asset = questAsset };
        // The objective is reached through the quest's library, and the quest is the session's
        // active quest.
        quest.objectivesLibrary.AddObjective(objective);
        var host = new GameObject("GameSessionManager");
        host.AddComponent<PhotonView>();
        host.AddComponent<GameSessionManager>().GameSession = new GameSession { ActiveQuest = quest };
        var managerObject = new GameObject("QuestManager");
        managerObject.AddComponent<PhotonView>();
        managerObject.AddComponent<QuestManager>();
        var owner = ScriptableObject.CreateInstance<ClassifierData>();
        owner.classifierId = "on-beacon";
        // The classifier and its owner data point at each other, and the condition names the same
        // owner; the condition fires only on a completed state of this objective.
        var classifier = new Classifier
        {
            Id = "on-beacon",
            ClassifierOwner = owner,
            TriggerCondition = new SYSALIN.Game.Scenarios.Conditions.ObjectiveStateChanged(data, ObjectiveStateFilter.Completed) { classifierOwner = owner },
            Actions = new AbstractScenarioClassifierAction[] { new DisableHints { disableHints = true } },
        };
        owner.classifier = classifier;
        var beacon = new GameObject("Beacon");
        // The beacon stays inactive until its SpaceCraft is added; it is passed into the action's
        // context.
        beacon.SetActive(false);
        beacon.AddComponent<PhotonView>();
        var beaconCraft = beacon.AddComponent<SpaceCraft>();
        beacon.SetActive(true);
        Engine.RunFrames(1);
        try
        {
            // The classifier is validated and activated before the objective changes, and it is
            // deactivated in finally.
            classifier.Validate();
            classifier.Activate();
            new SetObjectiveState(data, ObjectiveState.Completed).Invoke(new Classifier.ClassifierContext("outcome", "condition", null, beaconCraft, null));
            // One frame lets the quest manager apply the completion and run the classifier's
            // DisableHints action.
            Engine.RunFrames(1);

            Assert.Equal(ObjectiveState.Completed, objective.State);
            Assert.True(classifier.HasBeenInvoked);
            Assert.True(hints.ForceDisableHints);
        }
        finally
        {
            classifier.Deactivate();
        }
    }
}
