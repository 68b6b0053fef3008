namespace Gameplay.Tags
{
    /// <summary>
    /// Tag checks on anything tagged.
    /// </summary>
    public static class TaggableTagExtensions
    {
        /// <summary>
        /// Whether the object carries the tag; no tag is carried by anything.
        /// </summary>
        public static bool HasTag(this ITaggable taggable, CsTag tag)
        {
            if (taggable?.CsTags == null || tag == null)
                return false;
            foreach (var own in taggable.CsTags)
            {
                if (own == tag)
                    return true;
            }
            return false;
        }
    }
}
