using System.Collections.Generic;
using ResourceAssets;

namespace SYSALIN
{
    public static partial class Tags
    {
        /// <summary>
        /// True when the item carries one of the desired tags, or when no tag is desired at all.
        /// </summary>
        public static bool HasDesiredTag(CraftableItemRef item, List<ScriptableObjectRef> desiredTags)
        {
            if (desiredTags == null || desiredTags.Count == 0)
            {
                return true;
            }
            if (item == null)
            {
                return false;
            }
            foreach (var tag in item.Tags)
            {
                foreach (var desired in desiredTags)
                {
                    if (desired != null && desired.IsReferencingTag(tag))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
