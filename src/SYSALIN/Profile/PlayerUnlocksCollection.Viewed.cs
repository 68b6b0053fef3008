using System.Collections.Generic;

namespace SYSALIN.Profile
{
    public partial class PlayerUnlocksCollection
    {
        /// <summary>
        /// The unlocked items the player has already looked at.
        /// </summary>
        public readonly HashSet<GUIDUnion> ViewedItems = new HashSet<GUIDUnion>();

        /// <summary>
        /// Whether any unlocked item, persistent or session-only, has not been viewed yet; parts not
        /// yet assigned count as empty.
        /// </summary>
        public bool CheckUnviewedUnlocksExist()
        {
            return HasUnviewed(persistentItemCollection) || HasUnviewed(sessionItemCollection);
        }

        private bool HasUnviewed(Dictionary<IResourceAssetContainer, List<GUIDUnion>> items)
        {
            if (items == null)
            {
                return false;
            }

            foreach (var list in items.Values)
            {
                foreach (var guid in list)
                {
                    if (!ViewedItems.Contains(guid))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
