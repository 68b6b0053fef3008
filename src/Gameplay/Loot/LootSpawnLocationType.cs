/*
 * Spawn location flags, one bit each; None is zero and so sets no location bit.
 */
using System;

namespace Gameplay.Loot
{
    [FlagsAttribute]
    public enum LootSpawnLocationType
    {
        Floating = 1,
        Chest = 2,
        LoreTerminal = 4,
        Asteroid = 8,
        Container = 16,
        NpcDrop = 32,
        None = 0,
    }
}
