namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// Readable forms of <see cref="RarityType"/>.
    /// </summary>
    public static class RarityTypeExtensions
    {
        /// <summary>
        /// The rarity's name as reports show it, e.g. "Epic".
        /// </summary>
        public static string RarityName(this RarityType rarity)
        {
            return rarity.ToString();
        }
    }
}
