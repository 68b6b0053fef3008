namespace ResourceAssets
{
    /// <summary>
    /// The kinds of definition the asset library files its assets under.
    /// </summary>
    public enum DefType
    {
        SectorTwist
    }

    /// <summary>
    /// The name the asset library files each definition kind under.
    /// </summary>
    public static class DefTypeExtensions
    {
        public static string FunctionalTypeName(this DefType type) => type.ToString();
    }
}
