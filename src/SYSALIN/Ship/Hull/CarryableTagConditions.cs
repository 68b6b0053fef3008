using System;
using Gameplay.Tags;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// Which carryables a socket accepts by their tags.
    /// </summary>
    [Serializable]
    public class CarryableTagConditions
    {
        /// <summary>
        /// Tags an accepted carryable must all carry; none set leaves the choice to the socket's
        /// own tags.
        /// </summary>
        public CsTag[] requiredTags;

        /// <summary>
        /// True when <paramref name="itemTags"/> carry every required tag; with none required,
        /// when they share a tag with <paramref name="socketTags"/>, or always if the socket has
        /// no tags either. Null tag lists count as empty.
        /// </summary>
        public bool ValidateConditionsCheckNull(CsTag[] socketTags, CsTag[] itemTags)
        {
            itemTags ??= new CsTag[0];
            if (requiredTags != null && requiredTags.Length > 0)
            {
                foreach (var tag in requiredTags)
                {
                    if (tag != null && Array.IndexOf(itemTags, tag) < 0)
                    {
                        return false;
                    }
                }
                return true;
            }
            if (socketTags == null || socketTags.Length == 0)
            {
                return true;
            }
            foreach (var tag in socketTags)
            {
                if (tag != null && Array.IndexOf(itemTags, tag) >= 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
