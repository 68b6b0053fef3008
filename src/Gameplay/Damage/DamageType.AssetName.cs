using ResourceAssets;

namespace Gameplay.Damage
{
    public partial class DamageType
    {
        /// <summary>
        /// The damage type's names; the shown one is the asset's name unless set.
        /// </summary>
        public AssetName AssetName => _assetName ??= new AssetName { proposedName = name, DisplayName = name };

        private AssetName _assetName;
    }
}
