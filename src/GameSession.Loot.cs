using System.Collections.Generic;
using Gameplay.Loot;

/// <summary>
/// GameSession's loot state: the active sector's death loot table and rolls, the session's loot
/// resource limit and whether special loot dropped in the current wave.
/// </summary>
public partial class GameSession
{
    /// <summary>
    /// Set once a remarkable, lore or exotic drop was rolled in the current wave.
    /// </summary>
    public bool HasSpawnedSpecialLootInWave;

    /// <summary>
    /// How many loot resources the session may spawn; zero or less means no limit.
    /// </summary>
    public int LootResourcesLimit;

    /// <summary>
    /// How many loot resources the session has spawned.
    /// </summary>
    public int LootResourcesSpawned;

    public bool IsLootResourcesLimitReached()
    {
        return LootResourcesLimit > 0 && LootResourcesSpawned >= LootResourcesLimit;
    }

    /// <summary>
    /// The active sector's death loot table; false when the sector has none.
    /// </summary>
    public bool TryGetLootTableFromSector(out LootTable lootTable)
    {
        lootTable = ActiveSector?.CompiledSectorData?.Settings?.deathLootTable;
        return lootTable != null;
    }

    /// <summary>
    /// The active sector's death loot rolls; false when the sector has none.
    /// </summary>
    public bool TryGetLootRollConfigFromSector(out List<LootRollConfig> lootRollConfigs)
    {
        lootRollConfigs = ActiveSector?.CompiledSectorData?.Settings?.deathLootRollConfigs;
        return lootRollConfigs != null && lootRollConfigs.Count > 0;
    }

    /// <summary>
    /// Hooks the loot manager to the active sector: it hears of each object added there, and its
    /// retrieval indices are reset from the sector's death loot table (seeded by the sector index).
    /// </summary>
    public void SetupLootManager()
    {
        LootManager manager = LootManager.Instance;
        GameSessionSector sector = ActiveSector;
        if (manager == null || sector == null)
        {
            return;
        }

        sector.SectorOrbitObjectAdded -= manager.SectorOrbitObjectAdded;
        sector.SectorOrbitObjectAdded += manager.SectorOrbitObjectAdded;
        HasSpawnedSpecialLootInWave = false;

        if (TryGetLootTableFromSector(out LootTable lootTable) && lootTable.MaxDropsPerSectorPerRarity != null)
        {
            manager.ResetIndicesDictionary(lootTable, currentSectorIndex);
        }
    }
}
