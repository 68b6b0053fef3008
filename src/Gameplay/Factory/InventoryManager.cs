using System.Collections.Generic;

namespace Gameplay.Factory
{
    /// <summary>
    /// The player's items as the fabricator sees them: the ones sold and the ones owned.
    /// </summary>
    public partial class InventoryManager
    {
        private static InventoryManager instance;

        public static InventoryManager Instance => instance ??= new InventoryManager();

        public HashSet<GUIDUnion> soldObjectGuids = new HashSet<GUIDUnion>();

        public HashSet<GUIDUnion> allPlayerOwnedObjectsBuffer = new HashSet<GUIDUnion>();
    }
}
