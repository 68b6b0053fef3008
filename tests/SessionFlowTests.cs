using FMODUnity;
using Gameplay.Ship.VoidJump;
using Photon.Pun;
using ResourceAssets;
using SYSALIN.Ship.Status;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// The session's flow joined where its owners start it: sector arrival, platform look-up, kills and
/// the crew ship's death, and the session scene that the ship's status notices listen on.
/// </summary>
[Collection("Engine")]
public class SessionFlowTests
{
    // A void jump arriving at its destination enters that sector for the whole session: the sector
    // controller's listeners hear the old sector left and the new one entered, and the jump
    // system now leaves from there (even with nobody listening to its own arrival event).
    [Fact]
    public void AVoidJumpArrivingEntersItsDestinationSector()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        SectorController.ExitSector();
        var shipObject = new GameObject("Ship");
        shipObject.SetActive(false);
        shipObject.AddComponent<PhotonView>().ViewID = 3101;
        var jumpSystem = shipObject.AddComponent<VoidJumpSystem>();
        jumpSystem.photonView = shipObject.GetComponent<PhotonView>();
        shipObject.SetActive(true);
        var here = new GameSessionSector("Here", 0);
        var destination = new GameSessionSector("Destination", 1);
        GameSessionDataManager.ActiveSession = new GameSessionDataManager.SessionData();
        GameSessionDataManager.ActiveSession.Route.SectorCollection.Sectors.Add(jumpSystem.FromSector = here);
        GameSessionDataManager.ActiveSession.Route.SectorCollection.Sectors.Add(destination);
        GameSessionDataManager.ActiveSession.Route.DestinationSectorIndex = 1;
        SectorController.EnterSector(here);
        GameSessionSector left = null;
        System.Action<GameSessionSector> onExited = sector => left = sector;
        SectorController.OnSectorExited += onExited;

        jumpSystem.EnterSector();
        SectorController.OnSectorExited -= onExited;

        Assert.Same(destination, SectorController.CurrentSector);
        Assert.Same(here, left);
        Assert.Same(destination, jumpSystem.FromSector);
        SectorController.ExitSector();
    }

    // Loading the session's active sector (its first one) brings the players' ship into it: the
    // sector controller's listeners hear it entered once the load has resolved.
    [Fact]
    public void LoadingTheSessionsActiveSectorEntersIt()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        SectorController.ExitSector();
        var definition = ScriptableObject.CreateInstance<Code.Gameplay.Sector>();
        definition.assetGuid = GUIDUnion.Parse("SECTOR-STAGING");
        Resources.Register(definition.assetGuid.ToResourceName(), definition);
        var session = new GameSession();
        var staging = new GameSessionSector("Staging", 0, definition);
        session.AvailableSectors[0] = staging;
        var host = new GameObject("GameSessionManager");
        host.AddComponent<PhotonView>();
        host.AddComponent<GameSessionManager>().GameSession = session;
        var loaded = false;

        GameSessionLoadPromise.LoadActiveSector().Then(() => loaded = true);
        Engine.RunFrames(2);

        Assert.True(loaded);
        Assert.Same(staging, SectorController.CurrentSector);
        SectorController.ExitSector();
    }

    // A run's quest loaded from its quest type starts the survivor quest on the session: the
    // quest's sectors become the ship's route, and each sector the session enters adds a wave.
    [Fact]
    public void ALoadedSurvivorRunRoutesTheShipAndCountsWavesBySector()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        SectorController.ExitSector();
        var locations = ScriptableObject.CreateInstance<UniverseLocationContainer>();
        var questAsset = ScriptableObject.CreateInstance<Gameplay.Quests.QuestAsset>();
        questAsset.name = "QUEST-SURVIVE";
        questAsset.SectorAssets = new System.Collections.Generic.List<ScriptableObjectRef>();
        foreach (var name in new[] { "SECTOR-A", "SECTOR-B", "SECTOR-C" })
        {
            var sector = ScriptableObject.CreateInstance<Code.Gameplay.Sector>();
            sector.name = name;
            locations.TryRegisterAsset(sector);
            questAsset.SectorAssets.Add(ScriptableObjectRef.GetReferenceImmediate(name));
        }
        QuestAssetContainer.Instance.TryRegisterAsset(questAsset);
        var spawn = new Gameplay.Quests.SpawnSector();
        var challenge = new Gameplay.Quests.ChallengeSector();
        var loader = PELRENIX.DothCore.Assets.DyLoader.instance;
        loader.Register(questAsset);
        loader.Register(spawn);
        loader.Register(challenge);
        try
        {
            var questObject = new GameObject("SurvivorQuestManager");
            questObject.AddComponent<PhotonView>();
            var survivor = questObject.AddComponent<SurvivorQuestManager>();
            survivor.Quests.Add(GUIDUnion.Parse("QUEST-SURVIVE").GetAsQuestRef());
            var session = new GameSession { activeQuestManager = survivor };
            session.AvailableSectors[0] = spawn;

            session.LoadQuest();
            var waves = survivor.waveCount;
            var route = GameSessionDataManager.ActiveSession.Route.SectorCollection.Sectors;
            Assert.Same(spawn, route[0]);
            Assert.Equal(4, route.Count);
            session.SectorEntered(route[0]);

            Assert.Equal(waves + 1, survivor.waveCount);
        }
        finally
        {
            loader.Unregister(questAsset);
            loader.Unregister(spawn);
            loader.Unregister(challenge);
            SectorController.ExitSector();
        }
    }

    // A platform is found by its network id once enabled: a crewman connected to it before his
    // atmosphere tracker starts is tracked on it; once destroyed it is found no more.
    [Fact]
    public void AnEnabledPlatformIsFoundByItsNetworkId()
    {
        Engine.Reset();
        var wreck = new GameObject("Wreck");
        wreck.AddComponent<PhotonView>().ViewID = 3201;
        var platform = wreck.AddComponent<Gameplay.SpacePlatforms.SpacePlatform>();
        var character = new GameObject("Character");
        character.SetActive(false);
        character.AddComponent<PhotonView>();
        character.AddComponent<CustomCharacterLocomotion>();
        character.AddComponent<SYSALIN.Game.Player.PlayerParameters>();
        var player = character.AddComponent<SYSALIN.Game.Player.Player>();
        var trackerObject = new GameObject("AtmosphereTracker");
        trackerObject.transform.SetParent(character.transform);
        var tracker = trackerObject.AddComponent<CharacterAtmosphericDataTracker>();
        player.ConnectedSpacePlatform.Value = 3201;
        character.SetActive(true);
        Engine.RunFrames(1);

        Assert.Same(platform, tracker.ConnectedSpacePlatform);
        Object.Destroy(wreck);
        Engine.RunFrame();
        Assert.False(DataManager.Instance.GetSpacePlatformById(3201).HasValue);
    }

    static T MakeCraft<T>(string name, int faction) where T : SpaceCraft
    {
        var craftObject = new GameObject(name);
        craftObject.AddComponent<PhotonView>();
        var craft = craftObject.AddComponent<T>();
        craft.faction = faction;
        return craft;
    }

    // An enemy of the crew's ship destroyed counts as killed in the session's statistics; a craft
    // of the crew's own faction does not.
    [Fact]
    public void AnEnemyKilledCountsInTheSessionStatistics()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var session = new GameObject("GameSession");
        session.AddComponent<PhotonView>();
        session.AddComponent<GameSessionTracker>()._statistics = new GameSessionStatistics();
        MakeCraft<PlayerControlledShip>("CrewShip", 2);
        var raider = MakeCraft<SpaceCraft>("Raider", 3);
        var escort = MakeCraft<SpaceCraft>("Escort", 2);
        Engine.RunFrame();

        raider.Kill();
        escort.Kill();
        Engine.RunFrame();

        Assert.Equal(1, GameSessionTracker.Statistics.TotalEnemiesKilled);
    }

    // The crew's ship destroyed starts the death sequence (the HUD's death effect comes on).
    [Fact]
    public void TheCrewShipDestroyedStartsTheDeathSequence()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var sequence = new GameObject("DeathSequence").AddComponent<PlayerShipDeathSequence>();
        sequence.obj_HudVFX = new GameObject("HudVFX");
        sequence.obj_HudVFX.SetActive(false);
        sequence.startExplodeDelay = 1f;
        new GameObject("PlayerShip").AddComponent<PlayerShip>();
        var crewShip = MakeCraft<PlayerControlledShip>("CrewShip", 2);
        Engine.RunFrame();

        crewShip.Kill();
        Engine.RunFrame();

        Assert.True(sequence.obj_HudVFX.activeSelf);
    }

    // Hosting the session loads its scene, on whose view bus the ship's status notices hear the
    // system messages and play their sound.
    [Fact]
    public void TheHostedSessionsSceneCarriesSystemMessagesToTheStatusNotices()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var host = new GameObject("GameSessionManager");
        host.AddComponent<PhotonView>();
        host.AddComponent<GameSessionManager>().GameSession = new GameSession();
        GameSessionLoadPromise.HostGameSession(null);
        Engine.RunFrames(2);
        var collection = ScriptableObject.CreateInstance<ShipStatusEventCollection>();
        collection.EventDefinitions = new AbstractShipStatusEvent[0];
        collection.onSystemMessageEvent = EventReference.Find("event:/UI/SystemMessage");
        var statusObject = new GameObject("ShipStatus");
        statusObject.SetActive(false);
        statusObject.AddComponent<ShipStatusNotificationController>().eventCollection = collection;
        statusObject.SetActive(true);

        var scene = NetworkManager.LocalSceneRegistry.Get<SYSALIN.Ship.GameSessionScene>();
        scene.mainContext.viewEventBus.Publish<short, short>("SfxBus.SystemMessage", 1, 2);

        RuntimeManager.GetEventDescription(collection.onSystemMessageEvent).getInstanceList(out var playing);
        Assert.Single(playing);
        GameSessionLoadPromise.UnloadGameSessionScene();
    }

    // A client that becomes master during the session takes over the statistics: it stamps the
    // session's start time in the room for the others.
    [Fact]
    public void AClientThatBecomesMasterTakesOverTheSessionStatistics()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var other = new Photon.Realtime.Player("Bob", 2, false);
        PhotonNetwork.CurrentRoom.AddPlayer(other);
        PhotonNetwork.SetMasterClient(other);
        var session = new GameObject("GameSession");
        session.AddComponent<PhotonView>();
        session.AddComponent<GameSessionTracker>()._statistics = new GameSessionStatistics();
        Engine.RunFrame();
        Assert.False(PhotonNetwork.CurrentRoom.CustomProperties.ContainsKey("GameSessionTracker_StartTime"));

        PhotonNetwork.SetMasterClient(PhotonNetwork.LocalPlayer);

        Assert.True(PhotonNetwork.CurrentRoom.CustomProperties.ContainsKey("GameSessionTracker_StartTime"));
    }
}
