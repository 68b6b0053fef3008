using System.Collections.Generic;
using SYSALIN.Profile;
using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// A product the player can own: a set of items, sold as downloadable content when it names
    /// a DLC. Owning the DLC unlocks the items.
    /// </summary>
    [System.Serializable]
    public class ProductDef : ResourceAssetDef<Object>, IPresentableResourceAsset
    {
        [SerializeField] public Client.Player.Interactions.ContextInfo contextInfo;
        [SerializeField] public GameDLCRef dlc;
        [SerializeField] public List<GUIDUnion> items = new List<GUIDUnion>();

        /// <summary>
        /// Whether the platform reports the DLC as owned, as last refreshed.
        /// </summary>
        public bool IsOwned;

        public bool DisplayAsFirstItem => false;

        public IResourceAssetContextInfo ContextInfo
        {
            get => contextInfo;
            set => contextInfo = value as Client.Player.Interactions.ContextInfo;
        }

        public bool IsDLC() => dlc != null && dlc.HasRef;

        /// <summary>
        /// Reads the DLC's ownership again; without a loaded DLC container it counts as not owned.
        /// </summary>
        public void RefreshDLCStatus()
        {
            GameDLCContainer container = GameDLCContainer.Instance;
            IsOwned = IsDLC() && container != null && container.IsUnlocked(dlc.GUID);
        }

        /// <summary>
        /// Unlocks the product's items on the profile while the product is owned.
        /// </summary>
        public void UpdateAssetsFromItem(PlayerData profile)
        {
            if (!IsOwned || profile?.UnlockedItems == null)
            {
                return;
            }

            foreach (GUIDUnion item in items)
            {
                ((ICategorisedCollection)profile.UnlockedItems).TryUnlock(item);
            }
        }

        public bool DoesItemBelongToDLC(GUIDUnion guid) => items.Contains(guid);
    }
}
