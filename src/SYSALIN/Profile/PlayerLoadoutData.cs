/*
 * Holds what the player has equipped: one item per single-slot container in loadout, a list of
 * items per multi-slot container in loadoutSlots, and separate cosmetic fields. The setters
 * resolve a GUID to a presentable asset, store it and raise LoadoutItemUpdated with the
 * container's id and the item's id. The readers build new GUID collections, skipping empty
 * single-slot entries and reporting empty slots as Empty. Assigning LoadoutData copies another
 * loadout into this one.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using Newtonsoft.Json;
using ResourceAssets;
using System.Runtime.CompilerServices;
using UnityEngine;



namespace SYSALIN.Profile
{
    public partial class PlayerLoadoutData : IPlayerLoadoutData, IResourceAssetCollection
    {
        /// <summary>
        /// The dictionary references are readonly but their contents change; the LoadoutData setter
        /// clears and refills them.
        /// </summary>
        public readonly Dictionary<IUnlockableDataContainer, IPresentableResourceAsset> loadout = new();

        public readonly Dictionary<IDefaultableMultiSlotContainer, List<IPresentableResourceAsset>> loadoutSlots = new();

        public HelmetCosmetic helmet;
        public SuitCosmetic suit;
        public SYSALIN.Client.PlayerData.ProjectionCosmetic projection;
        public JetpackItem jetPack;
        public PlayerJetpackTrail jetpackTrail;
        public ChestCosmetic chest;
        public ColorSchemeCosmetic colorScheme;
        public ShoulderCosmetic shoulder;
        public PlayerFlashlight flashLight;

        public CollectionEvents Events
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        } = new CollectionEvents();

        /// <summary>
        /// This loadout itself; setting it copies the other loadout's items in.
        /// </summary>
        public PlayerLoadoutData LoadoutData
        {
            get => this;
            set
            {
                // Copying from itself is skipped, because clearing first would empty the source
                // before it is read.
                if (value == null || ReferenceEquals(value, this))
                {
                    return;
                }

                loadout.Clear();
                foreach (var item in value.loadout)
                {
                    loadout[item.Key] = item.Value;
                }

                loadoutSlots.Clear();
                foreach (var slots in value.loadoutSlots)
                {
                    // Slot lists are copied so that later slot edits on either loadout stay
                    // separate; single-slot items and cosmetics are shared references.
                    loadoutSlots[slots.Key] = new List<IPresentableResourceAsset>(slots.Value);
                }

                helmet = value.helmet;
                suit = value.suit;
                projection = value.projection;
                jetPack = value.jetPack;
                jetpackTrail = value.jetpackTrail;
                chest = value.chest;
                colorScheme = value.colorScheme;
                shoulder = value.shoulder;
                flashLight = value.flashLight;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLoadoutItemForContainer(IUnlockableDataContainer container, GUIDUnion asset)
        {
            // A GUID with no presentable asset stores null: the container's item is cleared.
            IPresentableResourceAsset loadoutItem = GUIDUnion.GetAssetFromGUID(asset) as IPresentableResourceAsset;

            // Adds or overwrites with no check against unlocked items; ValidateLoadout does that
            // separately.
            loadout[container] = loadoutItem;
            var resourceAsset = container as IResourceAsset;
            // A container that isn't an IResourceAsset is reported as Empty, and the event carries
            // the requested GUID even when it resolved to nothing.
            Events.Notification(ResourceAssetCollectionEvents.LoadoutItemUpdated, resourceAsset != null ? resourceAsset.AssetGUID : GUIDUnion.Empty, asset);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPresentableResourceAsset GetLoadoutItemForContainer(IUnlockableDataContainer container)
        {
            // A container with no entry gives null, the same as one that was cleared.
            loadout.TryGetValue(container, out var value);
            return value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSlottedLoadoutItemForContainer(IDefaultableMultiSlotContainer container, GUIDUnion asset, int slot)
        {
            // Only multi-slot containers with Limit above 1 and a slot no greater than Limit - 1
            // are accepted: with Limit 3, slots 0 to 2 are stored and slot 3 is ignored without a
            // message. The container must already have a list in loadoutSlots long enough for the
            // slot, as nothing here creates or extends one.
            if (container.Limit > 1 && slot <=container.Limit - 1)
            {
                IPresentableResourceAsset loadoutItem = GUIDUnion.GetAssetFromGUID(asset) as IPresentableResourceAsset;
                // An id that doesn't resolve to a presentable asset is logged and leaves the slot
                // unchanged, with no event.
                if (loadoutItem == null) { Debug.LogError("Tried to slot null asset GUID " + asset.guid); return; }
                loadoutSlots[container][slot] = loadoutItem;
                var resourceAsset = container as IResourceAsset;
                Events.Notification(ResourceAssetCollectionEvents.LoadoutItemUpdated, resourceAsset != null ? resourceAsset.AssetGUID : GUIDUnion.Empty, loadoutItem.AssetGUID);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPresentableResourceAsset GetSlottedLoadoutItemForContainer(IDefaultableMultiSlotContainer container, int slot)
        {
            // The container must have a slot list; an unknown container or an out-of-range slot
            // throws.
            return loadoutSlots[container][slot];
        }

        /// <summary>
        /// The ids of the cosmetic slots, always in the order helmet, suit, projection, jetpack,
        /// jetpack trail, chest, colour scheme, shoulder, flashlight; an empty slot gives Empty.
        /// </summary>
        public List<GUIDUnion> Get()
        {
            // Always nine entries, so the position, not the value, tells which cosmetic an id
            // belongs to.
            return new List<GUIDUnion>
            {
                helmet,
                suit,
                projection,
                GUIDUnion.Of(jetPack),
                GUIDUnion.Of(jetpackTrail),
                chest,
                colorScheme,
                shoulder,
                flashLight
            };
        }

        #region Metadata Operations
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IReadOnlyList<GUIDUnion> GetItems(bool persistentOnly = false)
        {
            // persistentOnly is not used because the loadout has one part. Single-slot ids come
            // first, then slotted ones, each id once.
            var unionizedLoadout = new List<GUIDUnion>();

            // Null entries, which ValidateLoadout allows, are skipped in both dictionaries.
            foreach (var item in loadout.Values)
            {
                if (item != null && !unionizedLoadout.Contains(item.AssetGUID))
                {
                    unionizedLoadout.Add(item.AssetGUID);
                }
            }

            // Example: loadout {A: x} with slots {B: [x, null, y]} gives [x, y].
            foreach (var item in loadoutSlots.Values)
            {
                foreach (var i in item)
                {
                    if (i != null && !unionizedLoadout.Contains(i.AssetGUID))
                    {
                        unionizedLoadout.Add(i.AssetGUID);
                    }
                }
            }
            return unionizedLoadout;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IReadOnlyDictionary<IUnlockableDataContainer, GUIDUnion> GetAllItemsWithCategories()
        {
            var loadoutWithCat = new Dictionary<IUnlockableDataContainer, GUIDUnion>();
            foreach (var kvp in loadout)
            {
                // Cleared containers are left out of the result rather than reported as Empty.
                if (kvp.Value != null)
                {
                    loadoutWithCat[kvp.Key] = kvp.Value.AssetGUID;
                }
            }
            return loadoutWithCat;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IReadOnlyDictionary<IDefaultableMultiSlotContainer, List<GUIDUnion>> GetAllMultiSlotItemsWithCategories()
        {
            var loadoutWithCat = new Dictionary<IDefaultableMultiSlotContainer, List<GUIDUnion>>();

            foreach (var kvp in loadoutSlots)
            {
                var list = new List<GUIDUnion>();
                foreach (var item in kvp.Value)
                {
                    // Empty keeps each slot at its index: [x, null, y] becomes [x's id, Empty, y's
                    // id].
                    list.Add(item != null ? item.AssetGUID : GUIDUnion.Empty);
                }
                loadoutWithCat[kvp.Key] = list;
            }
            return loadoutWithCat;
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PlayerLoadoutData GetDefault()
        {
            // A fresh loadout with empty dictionaries and default cosmetic fields.
            return new PlayerLoadoutData();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveItem(GUIDUnion item)
        {
        }
    }
}
