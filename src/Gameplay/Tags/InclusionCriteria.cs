namespace Gameplay.Tags
{
    /// <summary>
    /// And is zero, so unset criteria require every listed tag.
    /// </summary>
    public enum InclusionCriteria : byte
    {
        And, // All Required
        Or   // At Least one Required
    }
}
