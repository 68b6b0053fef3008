namespace SYSALIN.Space
{
    public partial class OrbitObject
    {
        /// <summary>
        /// True when the object carries the tag.
        /// </summary>
        public bool HasTag(Gameplay.Tags.CsTag tag)
        {
            return tag != null && CsTags != null && System.Array.IndexOf(CsTags, tag) >= 0;
        }
    }
}
