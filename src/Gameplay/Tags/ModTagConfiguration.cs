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
    }
}
