using SYSALIN.Ship.Object;

namespace ResourceAssets
{
    public partial class RewardPoolRef
    {
        /// <summary>
        /// The rarity of the best reward in the referenced pool; None when the pool is not found.
        /// </summary>
        public RarityType Rarity => Asset != null ? Asset.GetMaxRewardRarity() : RarityType.None;
    }
}
