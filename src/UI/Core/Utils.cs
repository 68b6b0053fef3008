using System.Globalization;

namespace UI.Core
{
    /// <summary>
    /// Number formatting for the UI.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// The number with thousands separators, e.g. 12345 as "12,345".
        /// </summary>
        public static string GetNiceFormatFromInt(int value)
        {
            return value.ToString("N0", CultureInfo.InvariantCulture);
        }
    }
}
