/*
 * Wraps the next loadout layer. Getters forward to it, and each setter or removal changes that
 * layer first and then writes the whole loadout through CloudProfileWriter. The LoadoutData
 * property is the exception: it passes reads and assignments through without any upload.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using PlayFab;
using PlayFab.ClientModels;
using ResourceAssets;
using Utilities;
using System.Runtime.CompilerServices;

namespace SYSALIN.Cloud {
    /// <summary>
    /// Provides functionality to sync a player's loadout data with the cloud.
    /// </summary>
    public class CloudPlayerLoadoutSync : ChainOfResponsibility<SYSALIN.Profile.IPlayerLoadoutData>, SYSALIN.Profile.IPlayerLoadoutData, IResourceAssetCollection {
        /// <summary>
        /// Null-conditional, so this yields null without a successor; every other member throws a
        /// NullReferenceException in that case.
        /// </summary>
        public SYSALIN.Profile.CollectionEvents Events { [MethodImpl(MethodImplOptions.NoInlining)] get { return _successor?.Events; } }

        public SYSALIN.Profile.PlayerLoadoutData LoadoutData {
            get => _successor.LoadoutData;
            // Assignment reaches the successor only; the cloud copy is not written until a later
            // setter or removal in this class uploads.
            set => _successor.LoadoutData = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLoadoutItemForContainer(IUnlockableDataContainer container, GUIDUnion asset) {
            // The successor is updated first, so WritePlayerLoadout reads the new selection.
            _successor.SetLoadoutItemForContainer(container, asset);
            CloudProfileWriter.WritePlayerLoadout(_successor);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPresentableResourceAsset GetLoadoutItemForContainer(IUnlockableDataContainer container) => _successor.GetLoadoutItemForContainer(container);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSlottedLoadoutItemForContainer(IDefaultableMultiSlotContainer container, GUIDUnion guid, int slot) {
            // The slot is forwarded unchanged; this layer applies no range check to it.
            _successor.SetSlottedLoadoutItemForContainer(container, guid, slot);
            CloudProfileWriter.WritePlayerLoadout(_successor);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPresentableResourceAsset GetSlottedLoadoutItemForContainer(IDefaultableMultiSlotContainer container, int slot) => _successor.GetSlottedLoadoutItemForContainer(container, slot);

		[MethodImpl(MethodImplOptions.NoInlining)]
        public IReadOnlyList<GUIDUnion> GetItems(bool persistentOnly = false) => _successor.GetItems(persistentOnly);

		[MethodImpl(MethodImplOptions.NoInlining)]
        public IReadOnlyDictionary<IUnlockableDataContainer, GUIDUnion> GetAllItemsWithCategories() => _successor.GetAllItemsWithCategories();
		
		[MethodImpl(MethodImplOptions.NoInlining)]
        public IReadOnlyDictionary<IDefaultableMultiSlotContainer, List<GUIDUnion>> GetAllMultiSlotItemsWithCategories() => _successor.GetAllMultiSlotItemsWithCategories();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveItem(GUIDUnion item) {
            // Removal runs before the write, so the uploaded loadout already lacks the item.
            _successor.RemoveItem(item);
            CloudProfileWriter.WritePlayerLoadout(_successor);
        }
    }
}
