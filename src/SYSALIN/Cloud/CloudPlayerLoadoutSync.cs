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
        public SYSALIN.Profile.CollectionEvents Events { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLoadoutItemForContainer(IUnlockableDataContainer container, GUIDUnion asset) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPresentableResourceAsset GetLoadoutItemForContainer(IUnlockableDataContainer container) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSlottedLoadoutItemForContainer(IDefaultableMultiSlotContainer container, GUIDUnion guid, int slot) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPresentableResourceAsset GetSlottedLoadoutItemForContainer(IDefaultableMultiSlotContainer container, int slot) => null;

		[MethodImpl(MethodImplOptions.NoInlining)]
        public IReadOnlyList<GUIDUnion> GetItems(bool persistentOnly = false) => null;

		[MethodImpl(MethodImplOptions.NoInlining)]
        public IReadOnlyDictionary<IUnlockableDataContainer, GUIDUnion> GetAllItemsWithCategories() => null;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
        public IReadOnlyDictionary<IDefaultableMultiSlotContainer, List<GUIDUnion>> GetAllMultiSlotItemsWithCategories() => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveItem(GUIDUnion item) { }
    }
}
