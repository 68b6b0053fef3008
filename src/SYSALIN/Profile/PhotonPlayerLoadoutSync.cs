using System.Collections.Generic;
using ResourceAssets;
using SYSALIN.Game.Player;
using Photon.Pun;
using Photon.Realtime;

using Random = UnityEngine.Random;

namespace SYSALIN.Profile
{
    /// <summary>
    /// Layer over the loadout: every call goes to _successor, which must be set before use, and a
    /// loadout change is also shown to the room.
    /// </summary>
    public class PhotonPlayerLoadoutSync : ChainOfResponsibility<IPlayerLoadoutData>, IPlayerLoadoutData, IResourceAssetCollection
    {
        public CollectionEvents Events => _successor?.Events;

        public PlayerLoadoutData LoadoutData
        {
            get => _successor.LoadoutData;
            set => _successor.LoadoutData = value;
        }

        public IPresentableResourceAsset GetLoadoutItemForContainer(IUnlockableDataContainer container)
        {
            return _successor.GetLoadoutItemForContainer(container);
        }

        public IPresentableResourceAsset GetSlottedLoadoutItemForContainer(IDefaultableMultiSlotContainer container, int slot)
        {
            return _successor.GetSlottedLoadoutItemForContainer(container, slot);
        }

        public IReadOnlyList<GUIDUnion> GetItems(bool persistentOnly = false)
        {
            return _successor.GetItems(persistentOnly);
        }

        public IReadOnlyDictionary<IUnlockableDataContainer, GUIDUnion> GetAllItemsWithCategories() => _successor.GetAllItemsWithCategories();

        public IReadOnlyDictionary<IDefaultableMultiSlotContainer, List<GUIDUnion>> GetAllMultiSlotItemsWithCategories() => _successor.GetAllMultiSlotItemsWithCategories();

        public void RemoveItem(GUIDUnion item)
        {
            _successor.RemoveItem(item);
        }

        /// <summary>
        /// Sets the item in the next layer and shows it to the room under the container's category.
        /// </summary>
        public void SetLoadoutItemForContainer(IUnlockableDataContainer container, GUIDUnion asset)
        {
            _successor.SetLoadoutItemForContainer(container, asset);
            SetCustomProperty(container.Category.ToString(), asset);
        }

        /// <summary>
        /// Sets the slot in the next layer and shows the room the item's index in the container.
        /// </summary>
        public void SetSlottedLoadoutItemForContainer(IDefaultableMultiSlotContainer container, GUIDUnion guid, int slot)
        {
            _successor.SetSlottedLoadoutItemForContainer(container, guid, slot);
            if (container is IUnlockableDataContainer unlockable && container is IResourceAssetContainer assets)
            {
                SetCustomMultiSlotProperty(unlockable.Category.ToString(), ICategorisedCollection.SharedUnlockIndexOf(assets, guid), slot);
            }
        }

        /// <summary>
        /// The key is passed through unchanged, so it must match the key that readers of the
        /// player's custom properties look up.
        /// </summary>
        public void SetCustomProperty(string key, GUIDUnion value)
        {
            _successor.SetCustomProperty(key, value);
        }

        /// <summary>
        /// Sets one slot by asset index; the overload below sets all slots at once from a byte
        /// array.
        /// </summary>
        public void SetCustomMultiSlotProperty(string key, int assetIndex, int slot)
        {
            _successor.SetCustomMultiSlotProperty(key, assetIndex, slot);
        }

        /// <summary>
        /// Each byte is one asset index, so an index above 255 cannot be stored this way.
        /// </summary>
        public void SetCustomMultiSlotProperty(string key, byte[] assetIndices)
        {
            _successor.SetCustomMultiSlotProperty(key, assetIndices);
        }
		
        public void CopyToCustomProperties(IPlayerLoadoutData data)
        {
            _successor.CopyToCustomProperties(data);
        }
    }
}
