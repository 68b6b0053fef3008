using System.Collections.Generic;
using BufferedEvents;
using BufferedEvents.Impacts;
using Gameplay.Loot;
using Photon.Pun;
using ResourceAssets;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// Loot dropped by destroyed NPCs (gameplay job 17), area
/// loot in stations and wrecks (gameplay job 18), hit feedback (ui-code-client-root job 27) and
/// the mission tracker (ui-code-client-root job 25).
/// </summary>
[Collection("Engine")]
public class LootDropDamageNumberTests
{
    /// <summary>
    /// Gameplay job 17: the master's loot manager builds the sector's rarity lists on start, and a
    /// destroyed NPC's dropper gets the sector's uncommon items one per death, in list order.
    /// </summary>
    [Fact]
    public void ANpcDeathDropsTheSectorsUncommonLootInOrder()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var medkit = new CraftableItemRef();
        var relic = new CraftableItemRef();
        var table = ScriptableObject.CreateInstance<LootTable>();
        table.MaxDropsPerSectorPerRarity = new Dictionary<LootRarities, MaxDropConfig> { [LootRarities.UNCOMMON] = new MaxDropConfig() };
        table.Loot = new List<LootTableEntry>
        {
            new LootTableEntry { ItemRef = medkit, Amount = 1, LootRarity = LootRarities.UNCOMMON },
            new LootTableEntry { ItemRef = relic, Amount = 1, LootRarity = LootRarities.UNCOMMON },
        };
        var sector = new GameSessionSector("Wreck", 0);
        sector.CompiledSectorData.Settings.deathLootTable = table;
        sector.CompiledSectorData.Settings.deathLootRollConfigs.Add(new LootRollConfig { Rarity = LootRarities.UNCOMMON });
        var session = new GameSession();
        session.AvailableSectors[0] = sector;
        new GameObject("GameSessionManager").AddComponent<GameSessionManager>().GameSession = session;
        var tracker = new GameObject("RoomPlayersTracker").AddComponent<RoomPlayersTracker>();
        // The tracker holds the room's player as OnJoinedRoom adds one with its profile properties.
        tracker.Players[PhotonNetwork.LocalPlayer.ActorNumber] = new RoomPlayer { Player = PhotonNetwork.LocalPlayer };
        var managerObject = new GameObject("LootManager");
        managerObject.AddComponent<PhotonView>();
        managerObject.AddComponent<LootManager>();
        var dropper = new GameObject("Drone").AddComponent<LootOnDeathDropper>();
        Engine.RunFrames(1);

        Assert.Equal(new[] { medkit, relic }, LootManager.Instance.CurrentSectorLootLists[LootRarities.UNCOMMON]);
        Assert.Equal(new[] { medkit }, LootManager.Instance.AttemptSpawnLootOnDeath(dropper));
        Assert.Equal(new[] { relic }, LootManager.Instance.AttemptSpawnLootOnDeath(dropper));
        Assert.Empty(LootManager.Instance.AttemptSpawnLootOnDeath(dropper));
    }

    /// <summary>
    /// Gameplay job 18: a loot area that authors no setup takes the sector's area loot, rolls it on
    /// start and places the item at the spawn point that takes its type, whose chest then holds it.
    /// </summary>
    [Fact]
    public void AStationsLootAreaPlacesItsRolledItemInTheChestThatTakesItsType()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var relic = new CraftableItemRef { guid = GUIDUnion.Parse("ITEM-RELIC") };
        var table = ScriptableObject.CreateInstance<LootTable>();
        table.Loot = new List<LootTableEntry>
        {
            new LootTableEntry { ItemRef = relic, Amount = 1, LootRarity = LootRarities.Rare, PossibleSpawnLocationTypes = LootSpawnLocationType.Chest },
        };
        var sector = new GameSessionSector("Station", 0);
        sector.CompiledSectorData.Settings.areaLootSetup = new AreaLootSetup
        {
            LootTable = table,
            LootRollConfigs = new List<LootRollConfig> { new LootRollConfig { Rarity = LootRarities.Rare, RollCount = 1 } },
        };
        var session = new GameSession();
        session.AvailableSectors[0] = sector;
        new GameObject("GameSessionManager").AddComponent<GameSessionManager>().GameSession = session;
        // The solar system's surface lends its tags to the loot locations beside it.
        var system = ScriptableObject.CreateInstance<SolarSystemDataContainer>();
        system.name = "SOLAR-SYSTEM";
        // Listed in a container of plain objects (it answers false for anything without unlock options).
        ScriptableObject.CreateInstance<UnlockContainer>().TryRegisterAsset(system);
        var station = new GameObject("Station");
        station.AddComponent<SYSALIN.Space.SpaceObjectCompositeControllerV2>();
        var surface = new GameObject("Surface").AddComponent<SsDynamicWaterSurface>();
        surface.transform.SetParent(station.transform);
        surface.sourceOnlySolarSystemData.solarSystemDataContainer = new ResourceAssets.TypedAssetRef<SolarSystemDataContainer>(GUIDUnion.Parse("SOLAR-SYSTEM"));
        LootSpawnLocation AddLocation(string name, LootSpawnLocationType type)
        {
            var location = new GameObject(name).AddComponent<LootSpawnLocation>();
            location.transform.SetParent(station.transform);
            location.SpawnLocationType = type;
            var chest = new GameObject(name + "Chest");
            chest.AddComponent<PhotonView>();
            chest.AddComponent<SYSALIN.Server.Game.Loot.TreasureChest>();
            chest.transform.SetParent(location.transform);
            return location;
        }
        var floating = AddLocation("Floating", LootSpawnLocationType.Floating);
        var chestSpot = AddLocation("ChestSpot", LootSpawnLocationType.Chest);
        var area = new GameObject("LootArea").AddComponent<LootArea>();
        area.transform.SetParent(station.transform);
        area.LootSpawnLocations = new List<LootSpawnLocation> { floating, chestSpot };
        area.AreaLootSetups = new List<AreaLootSetup>();

        Engine.RunFrames(2);

        Assert.Same(relic, chestSpot.ItemToSpawn);
        Assert.Equal(relic.guid, chestSpot.chest.ItemToSpawn);
        Assert.True(chestSpot.HasLootable);
        Assert.Null(floating.ItemToSpawn);
    }

    /// <summary>
    /// Ui-code-client-root job 27: a hit the damage code buffers is handed on at the end of the
    /// frame to the UI impacts processor, which puts a damage number for it on the HUD.
    /// </summary>
    [Fact]
    public void ABufferedHitBecomesADamageNumberOnTheHudAtTheEndOfTheFrame()
    {
        Engine.Reset();
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var hud = new GameObject("DamageNumbers");
        var document = hud.AddComponent<UIDocument>();
        var numbers = hud.AddComponent<UIImpactsProcessor>();
        numbers._uiDocument = document;
        var buffer = hud.AddComponent<ImpactsBuffer>();
        var manager = EventBuffersManager.Instance;
        manager._buffers[typeof(ImpactData)] = buffer;
        manager._processorLists[typeof(ImpactData)] = new List<EventsProcessor> { numbers };
        // A hull part with 100 hit points, left inactive as its orbit object is not in the scene.
        var part = new GameObject("HullPart");
        part.SetActive(false);
        var hull = part.AddComponent<SYSALIN.Space.DestroyableComponent>();
        hull.MaxHitPoints.SetBaseValue(100f);
        hull.centralPosition = part.transform;

        manager.AddEvent(new ImpactData(hull, null, 42f, ImpactSize.Medium, null, Vector3.up, Quaternion.identity, true));
        Assert.Empty(document.rootVisualElement.Query<PoolableDamageVE>().ToList());
        Engine.RunFrames(1);

        var number = Assert.Single(document.rootVisualElement.Query<PoolableDamageVE>().ToList());
        Assert.Equal("42", number._label.text);
        Assert.Equal(Vector3.up, number.DamageWorldSpacePosition);
        Assert.Empty(buffer.Buffer);
    }

    /// <summary>
    /// Gameplay job 17: a death rolls every rarity of the sector's rolls, not only uncommon, and the
    /// uncommon drops come first.
    /// </summary>
    [Fact]
    public void ANpcDeathDropsEveryRolledRarityWithUncommonFirst()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var medkit = new CraftableItemRef { guid = GUIDUnion.Parse("ITEM-MEDKIT") };
        var relic = new CraftableItemRef { guid = GUIDUnion.Parse("ITEM-RELIC") };
        var table = ScriptableObject.CreateInstance<LootTable>();
        table.MaxDropsPerSectorPerRarity = new Dictionary<LootRarities, MaxDropConfig> { [LootRarities.UNCOMMON] = new MaxDropConfig(), [LootRarities.Rare] = new MaxDropConfig() };
        table.Loot = new List<LootTableEntry>
        {
            new LootTableEntry { ItemRef = medkit, Amount = 1, LootRarity = LootRarities.UNCOMMON },
            new LootTableEntry { ItemRef = relic, Amount = 1, LootRarity = LootRarities.Rare },
        };
        var sector = new GameSessionSector("Wreck", 0);
        sector.CompiledSectorData.Settings.deathLootTable = table;
        sector.CompiledSectorData.Settings.deathLootRollConfigs.Add(new LootRollConfig { Rarity = LootRarities.Rare });
        sector.CompiledSectorData.Settings.deathLootRollConfigs.Add(new LootRollConfig { Rarity = LootRarities.UNCOMMON });
        var session = new GameSession();
        session.AvailableSectors[0] = sector;
        new GameObject("GameSessionManager").AddComponent<GameSessionManager>().GameSession = session;
        var tracker = new GameObject("RoomPlayersTracker").AddComponent<RoomPlayersTracker>();
        tracker.Players[PhotonNetwork.LocalPlayer.ActorNumber] = new RoomPlayer { Player = PhotonNetwork.LocalPlayer };
        var managerObject = new GameObject("LootManager");
        managerObject.AddComponent<PhotonView>();
        managerObject.AddComponent<LootManager>();
        var dropper = new GameObject("Drone").AddComponent<LootOnDeathDropper>();
        Engine.RunFrames(1);

        Assert.Equal(new[] { medkit, relic }, LootManager.Instance.AttemptSpawnLootOnDeath(dropper));
    }

    /// <summary>
    /// Gameplay job 17: a dropper without an NPC faction keeps the predefined item and amount set
    /// on it when its object is destroyed.
    /// </summary>
    [Fact]
    public void ADropperWithoutAFactionKeepsItsPredefinedItem()
    {
        Engine.Reset();
        var dropper = new GameObject("Crate").AddComponent<LootOnDeathDropper>();
        dropper.spawnPredefinedItems = true;
        dropper.predefinedItemsToSpawn = GUIDUnion.Parse("ITEM-CRATE-KEY");
        dropper.predefinedItemsSpawnAmount = 3;

        dropper.OrbitObjectDestroyed(null);

        Assert.Equal(GUIDUnion.Parse("ITEM-CRATE-KEY"), dropper.predefinedItemsToSpawn);
        Assert.Equal(3, dropper.predefinedItemsSpawnAmount);
    }

    /// <summary>
    /// Gameplay job 17: a remarkable roll whose sector list holds no item drops nothing, so the
    /// death's drops hold no empty entry.
    /// </summary>
    [Fact]
    public void ARemarkableRollWithNoItemLeftAddsNoEmptyDrop()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var medkit = new CraftableItemRef { guid = GUIDUnion.Parse("ITEM-MEDKIT") };
        var table = ScriptableObject.CreateInstance<LootTable>();
        table.MaxDropsPerSectorPerRarity = new Dictionary<LootRarities, MaxDropConfig> { [LootRarities.UNCOMMON] = new MaxDropConfig(), [LootRarities.REMARKABLE] = new MaxDropConfig() };
        table.Loot = new List<LootTableEntry> { new LootTableEntry { ItemRef = medkit, Amount = 1, LootRarity = LootRarities.UNCOMMON } };
        var sector = new GameSessionSector("Wreck", 0);
        sector.CompiledSectorData.Settings.deathLootTable = table;
        sector.CompiledSectorData.Settings.deathLootRollConfigs.Add(new LootRollConfig { Rarity = LootRarities.UNCOMMON });
        sector.CompiledSectorData.Settings.deathLootRollConfigs.Add(new LootRollConfig { Rarity = LootRarities.REMARKABLE });
        var session = new GameSession();
        session.AvailableSectors[0] = sector;
        new GameObject("GameSessionManager").AddComponent<GameSessionManager>().GameSession = session;
        var tracker = new GameObject("RoomPlayersTracker").AddComponent<RoomPlayersTracker>();
        tracker.Players[PhotonNetwork.LocalPlayer.ActorNumber] = new RoomPlayer { Player = PhotonNetwork.LocalPlayer };
        var managerObject = new GameObject("LootManager");
        managerObject.AddComponent<PhotonView>();
        managerObject.AddComponent<LootManager>();
        var dropper = new GameObject("Drone").AddComponent<LootOnDeathDropper>();
        Engine.RunFrames(1);

        Assert.Equal(new[] { medkit }, LootManager.Instance.AttemptSpawnLootOnDeath(dropper));
    }
}
