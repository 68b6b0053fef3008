namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// What kind of being a lifeform is.
    /// </summary>
    public enum IdentityType
    {
        Unknown,
        /// <summary>
        /// A body grown in a clone tube, as the players' characters are.
        /// </summary>
        Homunculus,
    }
}
