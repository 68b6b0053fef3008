/*
 * Aggregates one player's profile sections and platform identity, and implements IPlayerProfile by
 * forwarding each interface member to the matching field. The static Instance reaches the local
 * profile of the loaded PlayerProfile, and Save writes that loaded profile. ValidateLoadout checks
 * a loadout against unlocked items, RefreshDLCContent refreshes the unlocked DLC products, and
 * ValidateDLCContent reconciles unlocked DLC items with the unseen collection. ShipRarity and the
 * metagame container data are static, so every instance shares them.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using ResourceAssets;
using System.Runtime.CompilerServices;

namespace SYSALIN.Profile
{
    public partial class PlayerData : IPlayerProfile
    {
        #region Explicit Interface Implementations
        /// <summary>
        /// Each explicit member returns its field, so interface callers and field users see the
        /// same object, which is null while the field is unset.
        /// </summary>
        ICategorisedCollection IPlayerProfile.UnlockedItems => UnlockedItems;

        IPlayerProfileData IPlayerProfile.Profile => Profile;

        IPlayerPerkData IPlayerProfile.Perks => Perks;

        IPlayerLoadoutData IPlayerProfile.PlayerLoadout => PlayerLoadout;

        IShipLoadoutController IPlayerProfile.ShipLoadouts => ShipLoadouts;

        ICategorisedCollection IPlayerProfile.Unseen => Unseen;

        IPlayerRewardsCollection IPlayerProfile.Rewards => Rewards;

        IPlayerAchievements IPlayerProfile.Achievements => Achievements;

        IPlayerTrackedMetrics IPlayerProfile.Metrics => Metrics;

        IPlayerMetaquestData IPlayerProfile.Metaquests => Metaquests;

        IPlayerPreservedSessionData IPlayerProfile.PreservedSession => PreservedSession;

        IPlayerBlockListData IPlayerProfile.PlayerBlockList => PlayerBlockList;
        #endregion


        public PlayerProfileData Profile;
        public CategorisedItemCollection UnlockedItems;
        public PlayerPerkData Perks;
        public PlayerLoadoutData PlayerLoadout;
        public PlayerShipLoadoutData ShipLoadouts;
        public CategorisedItemCollection Unseen;
        public PlayerRewardsCollection Rewards;
        public PlayerAchievements Achievements;
        public IPlayerTrackedMetrics Metrics;
        public IPlayerMetaquestData Metaquests;
        public IPlayerPreservedSessionData PreservedSession;
        public IPlayerBlockListData PlayerBlockList;

        public Dictionary<string, object> MigrationData;

        public string playFabID;
        public string uniqueID;
        public string UnityID;
        public string platformUserID;
        public PlatformAbstractionLayer.Platform Platform;
        public string PlatformSessionTicket;

        /// <summary>
        /// The rarity of the ship the player flies, as an index into per-rarity prefab lists.
        /// </summary>
        public static int ShipRarity;

        /// <summary>
        /// What the player has drawn from each metagame container (reward pools), by the
        /// container's id.
        /// </summary>
        public static readonly Dictionary<GUIDUnion, MetagameData> metagameDataContainers = new Dictionary<GUIDUnion, MetagameData>();

        /// <summary>
        /// The unlockable items drawn from one metagame container.
        /// </summary>
        public class MetagameData
        {
            /// <summary>
            /// A new MetagameData starts with an empty list.
            /// </summary>
            public List<UnlockItemRef> UnlockedUnlockableItemRefs = new List<UnlockItemRef>();
        }

        /// <summary>
        /// The profile data of the loaded player profile; null before one is loaded.
        /// </summary>
        public static PlayerData Instance => PlayerProfile.instance?.localProfile;

        /// <summary>
        /// The loaded player profile this data belongs to.
        /// </summary>
        public IPlayerProfile ActiveProfile => PlayerProfile.instance;

        /// <summary>
        /// Writes the active profile to the local save.
        /// </summary>
        public void Save()
        {
            PlayerProfileLocalSave.SaveProfile(ActiveProfile);
        }

        #region Loadout
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ValidateLoadout(CategorisedItemCollection unlockedItems, PlayerLoadoutData playerLoadoutItems)
        {
            // A single-slot item must be unlocked under some container of the same unlock
            // category, not necessarily the loadout's own container. An empty slot passes, and any
            // non-null item without a GUID fails the whole loadout.
            foreach (KeyValuePair<IUnlockableDataContainer, IPresentableResourceAsset> kvp in playerLoadoutItems.loadout)
            {
                if (kvp.Value is IGUIDable guidable)
                {
                    if (unlockedItems.HasItem(kvp.Key.Category, guidable.AssetGUID) == false)
                    {
                        return false;
                    }
                }
                else
                {
                    if (kvp.Value == null)
                    {
                        continue;
                    }

                    return false;
                }
            }

            // Slotted items are checked against all containers and categories, a looser test than
            // above: an item unlocked only under an unrelated container still passes here.
            foreach (KeyValuePair<IDefaultableMultiSlotContainer, List<IPresentableResourceAsset>> kvp in playerLoadoutItems.loadoutSlots)
            {
                foreach (var asset in kvp.Value)
                {
                    if (asset is IGUIDable guidable)
                    {
                        if (unlockedItems.HasItem(guidable.AssetGUID) == false)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (asset == null)
                        {
                            continue;
                        }

                        return false;
                    }
                }
            }
            return true;
        }
        #endregion 


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RefreshDLCContent()
        {
            // Every collection is asked for every unlocked id, persistent and session, but only
            // hits from the PRODUCTS collection that are DLC products get refreshed.
            foreach (KeyValuePair<GDefCategory, IResourceAssetCollection> collection in ResourceAssetCollection.collection)
            {
                foreach (GUIDUnion guid in UnlockedItems.GetItems())
                {
                    IPresentableResourceAsset asset = collection.Value.GetItem(guid) as IPresentableResourceAsset;

                    if (asset != null && asset.AssetGUID != GUIDUnion.Invalid
                    && collection.Key == GDefCategory.PRODUCTS)
                    {
                        if (asset is ResourceAssets.ProductDef def && def.IsDLC())
                        {
                            def.RefreshDLCStatus();
                            def.UpdateAssetsFromItem(this);
                        }
                    }
                }
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ValidateDLCContent(CategorisedItemCollection unlockCollection, CategorisedItemCollection unseenCollection)
        {
            // Stays true unless some unlocked DLC item is held under its own collection in the
            // unlocked items but not under that collection in Unseen.
            bool seenAll = true;
            foreach (var def in ResourceAssetCollection.GetCollection<ResourceAssets.ProductDef>(GDefCategory.PRODUCTS))
            {
                if (!def.IsDLC())
                    continue;

                // For each DLC product, each collection is probed with each unlocked id, so the
                // cost grows with products times collections times unlocked items.
                foreach (KeyValuePair<GDefCategory, IResourceAssetCollection> collection in ResourceAssetCollection.collection)
                {
                    foreach (GUIDUnion guid in unlockCollection.GetItems())
                    {
                        // A null result, or one that isn't presentable, is skipped.
                        IPresentableResourceAsset asset = collection.Value.GetItem(guid) as IPresentableResourceAsset;

                        if (asset != null)
                        {
                            if (def.DoesItemBelongToDLC(asset.AssetGUID))
                            {

                                if (!unlockCollection.HasItem(asset.AssetGUID))
                                {
                                    continue;
                                }

                                // Is it in the unseen category?
                                if (!unseenCollection.HasItem(ResourceAssetCollection.GetCollection(collection.Key), asset.AssetGUID))
                                {
                                    // Counts only when the item is unlocked under the container of
                                    // the collection it was found in; held under another
                                    // container, it leaves seenAll unchanged.
                                    if (unlockCollection.HasItem(ResourceAssetCollection.GetCollection(collection.Key), asset.AssetGUID))
                                    {
                                        seenAll = false;
                                    }
                                }
                                else
                                {
                                    // An item found unseen under its collection is removed from
                                    // every Unseen container, persistent and session, and doesn't
                                    // affect the result.
                                    unseenCollection.RemoveItem(asset.AssetGUID);
                                }

                                continue;
                            }

                        }
                    }
                }
            }
            return seenAll;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PlayerData GetDefault()
        {
            // Only Unseen is created; every other section, UnlockedItems included, is left null.
            var profile = new PlayerData
            {
                Unseen = new CategorisedItemCollection()
            };
            return profile;
        }
    }
}
