namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// Texts for resource types.
    /// </summary>
    public static class ResourceTypeExtensions
    {
        /// <summary>
        /// The type's name as descriptions show it.
        /// </summary>
        public static string Name(this ResourceType type)
        {
            return type.ToString();
        }
    }
}
