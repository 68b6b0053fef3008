namespace Gameplay
{
    /// <summary>
    /// What a stat collection needs to know about a stat kind when it registers one.
    /// </summary>
    public static class StatTypeExtensions
    {
        /// <summary>
        /// Whether a freshly registered stat of this kind must compute its value on first read;
        /// every kind does, since its base value may differ from the default CalculatedValue.
        /// </summary>
        public static bool RequiresRecalculation(this StatType type)
        {
            return true;
        }
    }
}
