using System.Collections.Generic;

namespace SYSALIN
{
    /// <summary>
    /// The player's item containers: the game's asset container (the stash) with its items and
    /// limit.
    /// </summary>
    public class InventoryService
    {
        public static InventoryService Get { get; } = new InventoryService();

        public InventoryContainer GameAssetContainer { get; } = new InventoryContainer();

        /// <summary>
        /// How many items the container may hold; -1 for no limit.
        /// </summary>
        public int GetContainerLimit(InventoryContainer container)
        {
            return container != null ? container.Limit : 0;
        }

        public int GetItemCount(InventoryContainer container)
        {
            return container != null ? container.Items.Count : 0;
        }
    }

    /// <summary>
    /// A container of item ids with a limit (-1 for none).
    /// </summary>
    public class InventoryContainer
    {
        public readonly List<GUIDUnion> Items = new List<GUIDUnion>();
        public int Limit = -1;
    }
}
