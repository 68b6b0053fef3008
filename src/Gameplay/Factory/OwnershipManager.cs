using System.Collections.Generic;

namespace Gameplay.Factory
{
    /// <summary>
    /// The items the player has put in for prints, by the printed item's GUID and the slot they
    /// went into; items recorded for a print stay locked to it.
    /// </summary>
    public class OwnershipManager
    {
        private static OwnershipManager instance;

        public static OwnershipManager Instance => instance ??= new OwnershipManager();

        private readonly HashSet<(GUIDUnion Item, string Slot)> _playerItems = new HashSet<(GUIDUnion, string)>();

        /// <summary>
        /// True when the player has put in ingredients for the item.
        /// </summary>
        public bool PlayerHasAllIngredientsFor(GUIDUnion item)
        {
            foreach (var entry in _playerItems)
            {
                if (entry.Item.Equals(item))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Records an ingredient for the item in the slot; false when it was recorded already.
        /// </summary>
        public bool TryAddPlayerItem(GUIDUnion item, string slot)
        {
            return _playerItems.Add((item, slot));
        }

        /// <summary>
        /// Forgets the ingredient for the item in the slot; false when none was recorded.
        /// </summary>
        public bool TryRemovePlayerItem(GUIDUnion item, string slot)
        {
            return _playerItems.Remove((item, slot));
        }
    }
}
