using Unity.Mathematics;

/// <summary>
/// The levels a sector gives what it spawns and drops: bosses, asteroid and gate loot, NPCs, and
/// whether objects already in the sector take the NPC level too. Ranges hold the min in x and the
/// max in y.
/// </summary>
public class SectorLevelSettings
{
    public int MinBossDeathPlacementLevel;
    public int MaxBossDeathPlacementLevel;
    public int AsteroidLootLevelMin;
    public int AsteroidLootLevelMax;
    public int2 AsteroidLootLevelOverride;
    public int GateLootLevelMin;
    public int GateLootLevelMax;
    public int2 LootLevelOverride;
    public int NpcLevelMin;
    public int NpcLevelMax;
    public bool OverrideObjectLevels;
}
