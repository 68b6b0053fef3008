namespace ResourceAssets.Attributes
{
    /// <summary>
    /// Abilities that a stat modifier can switch on for the object its stat collection belongs to.
    /// </summary>
    public enum Abilities
    {
        /// <summary>
        /// The module runs on a power source burning in its socket.
        /// </summary>
        PowerSourcePowered
    }
}
