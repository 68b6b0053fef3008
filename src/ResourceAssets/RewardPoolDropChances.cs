using System.Collections.Generic;
using SYSALIN.Ship.Object;

namespace ResourceAssets
{
    /// <summary>A reward pool that drops by rarity: each rarity's items with their chances.</summary>
    public interface IRarityRewardPool
    {
        Dictionary<RarityType, Dictionary<object, float>> GetDropChances();
    }

    /// <summary>A level reward pool: by rarity, then by level name, the items with their chances.</summary>
    public interface ILevelRewardPool
    {
        Dictionary<RarityType, Dictionary<string, Dictionary<object, float>>> GetDropChances();
    }

    /// <summary>An enemy's reward pool: as a level pool, for the named enemy.</summary>
    public interface IEnemyRewardPool
    {
        string EnemyName { get; }

        Dictionary<RarityType, Dictionary<string, Dictionary<object, float>>> GetDropChances();
    }
}
