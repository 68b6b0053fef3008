using System.Collections.Generic;
using UnityEngine;

namespace Client
{
    /// <summary>
    /// Where the game's shared resources are reached from: the carryable items and the
    /// fabricator's data, and the global item lists. The loading code fills them.
    /// </summary>
    public static class ResourceLink
    {
        /// <summary>
        /// The fabricator's craft data and the carryables it can make by number.
        /// </summary>
        public class FabricatorLinks
        {
            /// <summary>
            /// Numbers of carryable resources.
            /// </summary>
            public class GuidList
            {
                public List<int> Resource = new List<int>();
            }

            public CraftData fabricatorCraftData;
            public GuidList carryableGuids = new GuidList();
        }

        public class CarryableLinks
        {
            /// <summary>
            /// The carryable item prefabs by number.
            /// </summary>
            public List<GameObject> items = new List<GameObject>();
            public FabricatorLinks fabricator = new FabricatorLinks();
        }

        public class CarryableResources
        {
            public List<ItemDescriptor> ItemDescriptors = new List<ItemDescriptor>();
        }

        public class PlayerVisualResources
        {
            /// <summary>
            /// Numbers of the carryables that come in tiers of looks.
            /// </summary>
            public List<int> TierCarryableResources = new List<int>();
        }

        public class GlobalLinks
        {
            public CarryableResources carryableResources = new CarryableResources();
            public PlayerVisualResources playervisualResources = new PlayerVisualResources();
        }

        public static CarryableLinks Carryable = new CarryableLinks();

        public static GlobalLinks Global = new GlobalLinks();
    }
}
