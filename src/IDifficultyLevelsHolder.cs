using System.Collections.Generic;
using ResourceAssets;
using SYSALIN.Ship.Object;

/// <summary>
/// Something (a quest) played at difficulty levels, each finding resources of a rarity, with the
/// reward pool it gives from.
/// </summary>
public interface IDifficultyLevelsHolder
{
    GUIDUnion GUID { get; }

    IEnumerable<DifficultyLevel> DifficultyLevels { get; }

    RewardGroupRef RewardGroup { get; }
}

/// <summary>
/// One difficulty level: what finding resources at it yields.
/// </summary>
public class DifficultyLevel
{
    public ResourceFindModifier ResourceFindModifier = new ResourceFindModifier();
}

/// <summary>
/// The rarity of what is found at a difficulty level.
/// </summary>
public class ResourceFindModifier
{
    public RarityType Rarity;
}

/// <summary>
/// A reward pool by id, resolved through the reward pool container.
/// </summary>
public class RewardGroupRef
{
    public GUIDUnion guid;

    public RewardPoolDef Get() => RewardPoolContainer.Instance != null ? RewardPoolContainer.Instance.Get(guid) : null;
}
