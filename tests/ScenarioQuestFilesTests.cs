using System.Collections.Generic;
using Gameplay.Carryables;
using Gameplay.Hub;
using Gameplay.NPC.AI;
using Photon.Pun;
using ResourceAssets;
using SYSALIN.Client.Quests.Behaviours;
using SYSALIN.Game.Missions;
using SYSALIN.Game.Scenarios;
using SYSALIN.Game.Scenarios.Actions;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// The files brought in for the hub's quest start (gameplay 27, core J33), enemy waves
/// (ship 34) and scenario NPC orders (ship 35), run from their entries.
/// </summary>
[Collection("Engine")]
public class ScenarioQuestFilesTests
{
    private static void RunUntil(float time)
    {
        while (Time.time < time)
        {
            Engine.RunFrame();
        }
    }

    /// <summary>
    /// The hub as its scene holds it: the quest manager, the camera, a quest event object and the
    /// quest start zone listing one takeover chair (with the local player's carrier).
    /// </summary>
    private static (HubQuestManager manager, TakeoverChair chair, GameObject questEvents) MakeHub(bool newScene = true)
    {
        if (newScene)
        {
            Engine.Reset();
            Rooms.JoinOfflineRoom();
        }
        var hub = new GameObject("HubQuestManager");
        hub.AddComponent<PhotonView>();
        var manager = hub.AddComponent<HubQuestManager>();
        new GameObject("HubCamera").AddComponent<Utils.Camera.HubCamera>();
        var carrierObject = new GameObject("Carrier");
        carrierObject.AddComponent<PhotonView>();
        var chairObject = new GameObject("QuestChair");
        chairObject.AddComponent<PhotonView>().OwnershipTransfer = OwnershipOption.Takeover;
        var chair = chairObject.AddComponent<TakeoverChair>();
        chair._playerCarryableCarrier = carrierObject.AddComponent<Carrier>();
        var questEvents = new GameObject("QuestEvents");
        questEvents.AddComponent<QuestEvent>();
        var zoneObject = new GameObject("QuestStartZone");
        zoneObject.SetActive(false);
        zoneObject.AddComponent<QuestStartZone>().takeoverChairs = new[] { chair };
        zoneObject.SetActive(true);
        Engine.RunFrames(1);
        return (manager, chair, questEvents);
    }

    // Gameplay 27: the leader picks a quest; taking the quest chair shows the quest events and
    // puts a player in the start zone, and the countdown (6 s with the whole room in) launches it.
    [Fact]
    public void TakingTheQuestChairRunsTheCountdownThatLaunchesTheSelectedQuest()
    {
        var (manager, chair, questEvents) = MakeHub();
        Assert.False(questEvents.activeSelf);

        manager.SelectQuest(GUIDUnion.Parse("QUEST-HUB"));
        chair.TrySitInChair();
        Engine.RunFrames(1);

        Assert.True(questEvents.activeSelf);
        Assert.Equal(1, manager.playersInZoneCount);
        RunUntil(Time.time + 4f);
        Assert.NotEqual(GUIDUnion.Parse("QUEST-HUB"), Utils.Camera.HubCamera.Instance.StartedQuest?.GUID);
        RunUntil(Time.time + 3f);
        Assert.Equal(GUIDUnion.Parse("QUEST-HUB"), Utils.Camera.HubCamera.Instance.StartedQuest.GUID);
        Assert.False(manager.hasStartedQuest);
    }

    // Core J33: freeing the chair hides the quest events and stops the countdown; when the
    // session ends, the zone toggles its quest events on again.
    [Fact]
    public void FreeingTheChairStopsTheStartAndTheSessionsEndTogglesTheQuestEvents()
    {
        var create = typeof(CoreStartJobsTests).GetMethod("CreateStartScene", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        var machine = (SYSALIN.GameLoopStateMachine.GameStateMachine)create.Invoke(null, null);
        Engine.RunFrames(120);
        var (manager, chair, questEvents) = MakeHub(false);
        manager.SelectQuest(GUIDUnion.Parse("QUEST-HUB"));
        chair.TrySitInChair();
        RunUntil(Time.time + 2f);

        chair.photonView.TransferOwnership(0);
        Engine.RunFrames(2);
        Assert.False(questEvents.activeSelf);
        Assert.Equal(0, manager.QuestStartProcess.SecondsLeft);
        Assert.True(manager.hasStartedQuest);

        var endSession = machine.GetState<SYSALIN.GameLoopStateMachine.GameStates.GSEndSession>();
        try
        {
            new FailQuest().Invoke(new Classifier.ClassifierContext());
            Engine.RunFrames(2);
            Assert.True(machine.IsInState<SYSALIN.GameLoopStateMachine.GameStates.GSEndSession>());
            Assert.True(questEvents.activeSelf);
        }
        finally
        {
            // The end state waits for the tally scene through the engine's static sceneLoaded;
            // the next test's scenes are not its.
            UnityEngine.SceneManagement.SceneManager.sceneLoaded -= endSession.OnSceneLoaded;
        }
    }

    private static SpaceCraft MakeCraft(string name, Vector3 position, bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        go.AddComponent<PhotonView>();
        var craft = go.AddComponent<SpaceCraft>();
        craft.transform.position = position;
        go.SetActive(active);
        return craft;
    }

    // Ship 34: a mission waiting for a wave to be destroyed completes once the ships the waves
    // manager spawned for that wave in the current sector are all destroyed.
    [Fact]
    public void AWaveDestroyedMissionCompletesWhenTheSpawnedWaveIsDestroyed()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var sector = new GameSessionSector("Wreck", 0);
        GameSessionSectorManager.Instance.CurrentSector = sector;
        Assert.True(ScriptableObject.CreateInstance<CloneStarObjectContainer>().TryRegisterAsset(MakeCraft("SHIP-ENMY-WAVER", Vector3.zero, false)));
        var wavesObject = new GameObject("Waves");
        wavesObject.AddComponent<PhotonView>();
        wavesObject.AddComponent<WavesSpawnManager>();
        var missionsObject = new GameObject("Missions");
        missionsObject.AddComponent<PhotonView>();
        missionsObject.AddComponent<MissionManager>();
        var waves = ScriptableObject.CreateInstance<WaveCollectionData>();
        waves.waves = new List<WaveCollectionData.Wave>
        {
            new WaveCollectionData.Wave
            {
                duration = 100f,
                spawnReferences = new List<SpawnReference> { new SpawnReference { objectRef = new CloneStarObjectRef { guid = GUIDUnion.Parse("SHIP-ENMY-WAVER") } } },
                config = new WaveCollectionData.WaveConfig { arrivalPositioning = SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping.ArrivalPositioning.RandomlyInSector, positioningConfig = new PositioningConfig() }
            }
        };
        var data = ScriptableObject.CreateInstance<MissionData>();
        var waveDestroyed = new WaveDestroyed { waves = waves, waveIndex = 0 };
        data.MissionBehaviours = new List<MissionBehaviour> { waveDestroyed };
        var ended = new List<Mission>();
        System.Action<Mission> onEnd = m => ended.Add(m);
        Mission.OnMissionEnd += onEnd;
        try
        {
            new WavesStart { waves = waves }.Invoke(new Classifier.ClassifierContext());
            new ActionActivateMission { mission = data }.Invoke(new Classifier.ClassifierContext());
            Engine.RunFrames(4);
            var ship = Assert.Single(waveDestroyed.waveShips);
            Assert.Empty(ended);

            ship.TriggerDestroyEffects();
            Engine.RunFrames(4);
            Assert.Empty(waveDestroyed.waveShips);
            Assert.True(Assert.Single(ended).BehaviourStates[0].Phase.HasFlag(MissionPhase.Completed));
        }
        finally
        {
            Mission.OnMissionEnd -= onEnd;
            GameSessionSectorManager.Instance.CurrentSector = null;
        }
    }

    // Ship 35: a scenario's orbit order in Dynamic mode gives the commanded craft a healthy object
    // of the client's sector to orbit, and its orbit behaviour takes the order.
    [Fact]
    public void ADynamicOrbitOrderSendsTheCraftToOrbitAHealthyObjectOfTheSector()
    {
        Engine.Reset();
        var sector = new GameSessionSector("Belt", 0);
        GameSessionSector.ClientSector = sector;
        try
        {
            var npc = MakeCraft("Npc", Vector3.zero);
            var orbit = new BehOrbitAroundTarget { orbitAction = new ActOrbitTarget { orbitingPathData = new DataPathCalculatorOrbit() }, scanAction = new ActScanForTargets() };
            var ai = npc.gameObject.AddComponent<NpcAI>();
            ai.InsertBehaviour(0, orbit);
            ai.InsertBehaviour(1, new BehIdle());
            var wreck = MakeCraft("Wreck", new Vector3(0, 0, 300));
            var station = MakeCraft("Station", new Vector3(300, 0, 0), false);
            station.MaxHitPoints = new Gameplay.Utilities.ModifiableFloat(500f);
            station.gameObject.SetActive(true);
            sector.AddOrbitObject(wreck);
            sector.AddOrbitObject(station);
            Engine.RunFrames(1);

            var order = new SendAICommandOrbit { targetingMode = new TargetingMode { Mode = TargetingMode.Dynamic }, agentsToCommand = new SpaceCraftSelection() };
            order.Invoke(new Classifier.ClassifierContext(null, null, null, npc, sector));

            Assert.Same(orbit, ai.ActiveBehaviour);
            Assert.Same(station, ai.CurrentTargetObject);
            Assert.IsType<OrbitCommand>(ai.CurrentCommand);
        }
        finally
        {
            GameSessionSector.ClientSector = null;
        }
    }
}
