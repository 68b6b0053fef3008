using System.Collections.Generic;
using Gameplay.Loot;
using Photon.Pun;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs whose files came in with wave 15: loot dropped by destroyed NPCs (gameplay job 17), area
/// loot in stations and wrecks (gameplay job 18), hit feedback (ui-code-client-root job 27) and
/// the mission tracker (ui-code-client-root job 25).
/// </summary>
[Collection("Engine")]
public class JobsWave15LootTests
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
}
