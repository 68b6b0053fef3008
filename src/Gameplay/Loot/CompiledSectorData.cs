using System.Collections.Generic;
using Gameplay.Loot;

/// <summary>
/// A sector's settings as compiled for the running session; the loot manager reads its death
/// loot from here.
/// </summary>
public class CompiledSectorData
{
    public CompiledSectorSettings Settings = new CompiledSectorSettings();
}

/// <summary>
/// The compiled settings of a sector that the loot code reads.
/// </summary>
public class CompiledSectorSettings
{
    /// <summary>
    /// The table NPC deaths in the sector draw their loot from.
    /// </summary>
    public LootTable deathLootTable;

    /// <summary>
    /// The rolls made on each death against deathLootTable.
    /// </summary>
    public List<LootRollConfig> deathLootRollConfigs = new List<LootRollConfig>();

    /// <summary>
    /// The loot setup of the sector's loot areas that author none of their own.
    /// </summary>
    public AreaLootSetup areaLootSetup;
}
