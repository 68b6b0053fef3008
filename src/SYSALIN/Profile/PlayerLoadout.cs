/*
 * Implements the loadout interface by forwarding every call to a PlayerLoadoutData that can be
 * replaced whole. Callers can keep one PlayerLoadout object while the data behind it is swapped.
 */
using System.Collections.Generic;
using ResourceAssets;

namespace SYSALIN.Profile
{
    /// <summary>
    /// The profile's loadout section: hands every call to the loadout it holds, which can be
    /// swapped whole through LoadoutData.
    /// </summary>
    public class PlayerLoadout : IPlayerLoadoutData
    {
        public PlayerLoadoutData loadoutData;

        public PlayerLoadout(PlayerLoadoutData loadoutData)
        {
            // Null is replaced with new data here and in the setter, so calls through this class
            // do not meet a null loadout unless the public field is set to null directly.
            this.loadoutData = loadoutData ?? new PlayerLoadoutData();
        }

        public PlayerLoadoutData LoadoutData
        {
            get => loadoutData;
            set => loadoutData = value ?? new PlayerLoadoutData();
        }

        /// <summary>
        /// Read through the current data each time. Handlers attached before a swap stay on the old
        /// data's events and do not see the new data's changes.
        /// </summary>
        public CollectionEvents Events => loadoutData.Events;

        public void SetLoadoutItemForContainer(IUnlockableDataContainer container, GUIDUnion asset) => loadoutData.SetLoadoutItemForContainer(container, asset);

        public IPresentableResourceAsset GetLoadoutItemForContainer(IUnlockableDataContainer container) => loadoutData.GetLoadoutItemForContainer(container);

        public void SetSlottedLoadoutItemForContainer(IDefaultableMultiSlotContainer container, GUIDUnion asset, int slot) => loadoutData.SetSlottedLoadoutItemForContainer(container, asset, slot);

        public IPresentableResourceAsset GetSlottedLoadoutItemForContainer(IDefaultableMultiSlotContainer container, int slot) => loadoutData.GetSlottedLoadoutItemForContainer(container, slot);

        public IReadOnlyDictionary<IUnlockableDataContainer, GUIDUnion> GetAllItemsWithCategories() => loadoutData.GetAllItemsWithCategories();

        public IReadOnlyDictionary<IDefaultableMultiSlotContainer, List<GUIDUnion>> GetAllMultiSlotItemsWithCategories() => loadoutData.GetAllMultiSlotItemsWithCategories();

        /// <summary>
        /// persistentOnly is passed on unchanged; what it means is up to the data.
        /// </summary>
        public IReadOnlyList<GUIDUnion> GetItems(bool persistentOnly = false) => loadoutData.GetItems(persistentOnly);

        public void RemoveItem(GUIDUnion item) => loadoutData.RemoveItem(item);
    }
}
