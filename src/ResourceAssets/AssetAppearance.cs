using SYSALIN.Ship.Object;
using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// How an asset is shown in lists: the icon of its context info and its unlock rarity.
    /// </summary>
    public class AssetAppearance
    {
        public Sprite Icon;
        public RarityType RarityLevel;

        /// <summary>
        /// The appearance of the asset with this id; no icon and Common rarity for an id no
        /// loaded container lists.
        /// </summary>
        public static AssetAppearance For(GUIDUnion guid)
        {
            IResourceAsset asset = GUIDUnion.GetAssetFromGUID(guid);
            UnlockContainer unlocks = UnlockContainer.Instance;
            UnlockItemDef unlock = unlocks != null ? unlocks.Get(guid) : null;

            return new AssetAppearance
            {
                Icon = (asset as IPresentableResourceAsset)?.ContextInfo?.Icon,
                RarityLevel = unlock != null ? unlock.rarity : RarityType.Common
            };
        }
    }
}
