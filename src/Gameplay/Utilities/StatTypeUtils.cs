using System.Globalization;

namespace Gameplay
{
    /// <summary>
    /// How tooltips order and show stats.
    /// </summary>
    public static class StatTypeUtils
    {
        /// <summary>
        /// Lists sort by this, lowest first: the order the stat types are declared in.
        /// </summary>
        public static int GetPriority(StatType statType)
        {
            return (int)statType;
        }

        /// <summary>
        /// The value as a tooltip shows it, with up to two decimals.
        /// </summary>
        public static string ToValueString(StatType statType, float value)
        {
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }
    }
}
