using System.Collections.Generic;
using SYSALIN.Ship.Object;

namespace ResourceAssets
{
    /// <summary>
    /// An item's rarity as drops read it: its name and its share of the drop chance.
    /// </summary>
    public class ItemRarity
    {
        /// <summary>
        /// The drop chance of each rarity; rarer items drop less often.
        /// </summary>
        public static readonly Dictionary<RarityType, float> DropChances = new Dictionary<RarityType, float>
        {
            { RarityType.Common, 1f },
            { RarityType.Rare, 0.5f },
            { RarityType.Epic, 0.25f },
            { RarityType.Legendary, 0.1f },
        };

        public RarityType Type;
        public string Name;
        public float DropChance;

        /// <summary>
        /// The rarity the unlock container gives the item; Common when it lists none.
        /// </summary>
        public static ItemRarity For(GUIDUnion guid)
        {
            UnlockContainer unlocks = UnlockContainer.Instance;
            UnlockItemDef def = unlocks != null ? unlocks.Get(guid) : null;
            RarityType type = def != null ? def.rarity : RarityType.Common;
            DropChances.TryGetValue(type, out float chance);
            return new ItemRarity { Type = type, Name = type.ToString(), DropChance = chance };
        }
    }
}
