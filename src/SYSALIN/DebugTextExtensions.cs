using System.Collections.Generic;
using System.Linq;

namespace SYSALIN
{
    /// <summary>
    /// Text for the debug logs: coloured, tagged with what it is about, and lists in groups.
    /// </summary>
    public static class DebugTextExtensions
    {
        public static string ToYellowText(this string text) => $"<color=yellow>{text}</color>";

        public static string ToGreenText(this string text) => $"<color=green>{text}</color>";

        public static string ToRedText(this string text) => $"<color=red>{text}</color>";

        /// <summary>
        /// The text with what it is about after it, in brackets.
        /// </summary>
        public static string ForOverload(this string text, object subject) => $"{text} [{subject}]";

        /// <summary>
        /// The values grouped by value in order of first appearance, each with how many times it
        /// came when count is set: "1 x3, 0 x2".
        /// </summary>
        public static string GroupedFormat<T>(this IEnumerable<T> values, bool count = false)
        {
            if (values == null)
                return string.Empty;
            return string.Join(", ", values.GroupBy(v => v).Select(g => count ? $"{g.Key} x{g.Count()}" : $"{g.Key}"));
        }
    }
}
