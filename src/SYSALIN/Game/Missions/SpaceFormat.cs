using System.Globalization;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Number formats for the objectives' texts.
    /// </summary>
    public static class SpaceFormat
    {
        /// <summary>
        /// A fraction as a whole percentage: 0.5 gives "50%".
        /// </summary>
        public static string PercentZeroDecimal(float fraction)
        {
            return (fraction * 100f).ToString("F0", CultureInfo.InvariantCulture) + "%";
        }
    }
}
