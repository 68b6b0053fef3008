using System;
using System.Collections.Generic;

namespace Gameplay.Tags
{
    /// <summary>
    /// Friend-or-foe checks between two tagged things.
    /// </summary>
    public static class TaggableExtensions
    {
        /// <summary>
        /// True when this carries tags and the other carries none of them. The answer for each of
        /// this one's tags (does the other carry it) is written into iffTags, made if null.
        /// Without tags of its own, nothing is misaligned with it.
        /// </summary>
        public static bool AreTypesMisaligned(this ITaggable self, ITaggable other, ref Dictionary<CsTag, bool> iffTags)
        {
            iffTags ??= new Dictionary<CsTag, bool>();
            iffTags.Clear();

            CsTag[] own = self?.CsTags;
            if (own == null || own.Length == 0)
            {
                return false;
            }

            CsTag[] theirs = other?.CsTags;
            bool anyAligned = false;
            foreach (CsTag tag in own)
            {
                if (tag == null)
                {
                    continue;
                }

                bool carried = theirs != null && Array.IndexOf(theirs, tag) >= 0;
                iffTags[tag] = carried;
                anyAligned |= carried;
            }

            return !anyAligned;
        }
    }
}
