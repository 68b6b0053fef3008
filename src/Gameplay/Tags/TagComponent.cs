using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Tags
{
    /// <summary>
    /// Holds the tags of an object and the objects below it, for example the extra tags a weapon
    /// adds to its module.
    /// </summary>
    public class TagComponent : MonoBehaviour, ITaggable
    {
        /// <summary>
        /// A list of tags that adds each tag once.
        /// </summary>
        public class TagList : List<CsTag>
        {
            public void AddTags(IEnumerable<CsTag> tags)
            {
                if (tags == null)
                    return;

                foreach (var tag in tags)
                {
                    if (tag != null && !Contains(tag))
                        Add(tag);
                }
            }

            public void RemoveTags(IEnumerable<CsTag> tags)
            {
                if (tags == null)
                    return;

                foreach (var tag in tags)
                    Remove(tag);
            }
        }

        public TagList Tags = new TagList();

        public CsTag[] CsTags => Tags.ToArray();
    }
}
