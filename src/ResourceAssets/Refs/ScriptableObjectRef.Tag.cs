namespace ResourceAssets
{
    public partial class ScriptableObjectRef
    {
        /// <summary>
        /// True when this reference points at the given tag.
        /// </summary>
        public bool IsReferencingTag(Gameplay.Tags.CsTag tag)
        {
            return tag != null && !IsNoneOrNull && Asset == tag;
        }
    }
}
