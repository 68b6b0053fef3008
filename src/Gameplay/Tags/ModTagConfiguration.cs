using System;
using Gameplay.Utilities;

namespace Gameplay.Tags
{
    [Serializable]
    public class ModTagConfiguration
    {
        /// <summary>
        /// Each required tag set has its own criteria field; DisablingTags has none.
        /// </summary>
        public InclusionCriteria RequiredTagCriteria;
        public CsTag[] RequiredTags;
        
        public InclusionCriteria RequiredLocalTagCriteria;
        public CsTag[] RequiredLocalTags;
        public CsTag[] DisablingTags;
        
        public CsTag[] TagsToAdd;

        /// <summary>
        /// Tags the collection must carry for the mod to apply.
        /// </summary>
        public CsTag[] RequiredCollectionTags => RequiredTags ?? new CsTag[0];

        /// <summary>
        /// Tags that keep the mod from applying when the collection carries one of them.
        /// </summary>
        public CsTag[] ExcludedCollectionTags => DisablingTags ?? new CsTag[0];
    }
}
