using SYSALIN.Game;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Repair;
using SYSALIN.Profile;
using SYSALIN.Space;
using System;
using System.Collections.Generic;
using Code.Gameplay;
using ResourceAssets;
using Newtonsoft.Json.Linq;
using Opsive.Shared.StateSystem;

/// <summary>
/// The saved state of a quest: its asset, its seed and its finished sectors.
/// </summary>
[Serializable]
public partial class PreservedQuest
{
    public GUIDUnion QuestAsset;
    /// <summary>
    /// Seed for generation.
    /// </summary>
    public int Seed;

    [Serializable]
    public struct CompletedSector
    {
        public int SectorId;
        public SectorCompletionStatus Status;
    }

    /// <summary>
    /// All completed sectors in this quest.
    /// This is a plain list to make sure the simpleJson library serializes this properly.
    /// </summary>
    public List<CompletedSector> CompletedSectors;

    /// <summary>
    /// The sector the quest was in when it was preserved.
    /// </summary>
    public int CurrentSector;
}

/// <summary>
/// Saved ship state carried between sessions.
/// </summary>
[Serializable]
public partial class PreservedPlayerShip
{
    /// <summary>
    /// Current hull health.
    /// </summary>
    public float Health;
    /// <summary>
    /// Breach state of each part of the hull.
    /// </summary>
    public List<BreachCondition> BreachStates;
    /// <summary>
    /// The fabricator tier that has been reached.
    /// </summary>
    public int FabricatorTier;
    public ShipLoadout ShipLoadout;
    public List<GUIDUnion> UnlockedItems;
    /// <summary>
    /// Damage total kept separately from Health.
    /// </summary>
    public float AccumulatedDamage;
}
