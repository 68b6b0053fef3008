/*
 * Unlock-collection layer that hands every call to _successor, except that an add goes through
 * only when the next layer does not already report the asset in that container. Repeated adds of
 * one asset therefore reach the next layer once.
 */
using System.Collections.Generic;
using SYSALIN.Game.Player;
using Photon.Pun;

namespace SYSALIN.Profile
{
    public class UnlockUniqueCheck : ChainOfResponsibility<ICategorisedCollection>, ICategorisedCollection, IResourceAssetCollection
    {
        
        /// <summary>
        /// Never assigned here, so it reads null instead of passing on the next layer's events.
        /// </summary>
        public CollectionEvents Events { get; }

        /// <summary>
        /// Check-then-add with no lock, so it only holds while calls do not interleave. A duplicate
        /// is dropped silently; the persistant flag is forwarded.
        /// </summary>
        public void AddItem(IResourceAssetContainer container, GUIDUnion asset, bool persistant = true)
        {
            // Uniqueness is judged by the next layer's HasItem for this container, so the same
            // GUID can still be added under a different container.
            if (!_successor.HasItem(container, asset))
            {
                _successor.AddItem(container, asset, persistant);
            }

        }

        public IReadOnlyList<GUIDUnion> GetItems(bool persistentOnly = false)
        {
            return _successor.GetItems(persistentOnly);

        }

        public IReadOnlyList<GUIDUnion> GetItemsInCategory(IResourceAssetContainer container,
            bool onlyPersistent = false)
        {
            return _successor.GetItemsInCategory(container, onlyPersistent);

        }

        public bool HasItem(IResourceAssetContainer container, GUIDUnion asset)
        {
            return _successor.HasItem(container, asset);

        }

        public void RemoveItem(IResourceAssetContainer container, GUIDUnion asset)
        {
            _successor.RemoveItem(container, asset);

        }

        public void RemoveItem(GUIDUnion item)
        {
            _successor.RemoveItem(item);
        }
    }
}
