using Gameplay.Loot;

namespace SYSALIN.Server.Game.Loot
{
    public partial class TreasureChest
    {
        /// <summary>
        /// The rarities the chest may hold, as its spawn location allows them; none set allows all.
        /// </summary>
        [System.NonSerialized]
        public LootRarities RestrictedRarities;

        /// <summary>
        /// The rotation about the up axis, in degrees, that the chest stands at.
        /// </summary>
        [System.NonSerialized]
        public float StandingYRotation;

        /// <summary>
        /// Sets the item the chest hands out when opened; an empty reference clears it.
        /// </summary>
        public void SetPackageToBeSpawned(CraftableItemRef item)
        {
            ItemToSpawn = item != null ? item.guid : default;
        }
    }
}
