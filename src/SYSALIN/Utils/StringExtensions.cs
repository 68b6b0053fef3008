/*
 * String helpers for display: one puts spaces between the words of a camel-case name, the other
 * wraps text in poortext tags.
 */
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace SYSALIN.Utils
{
    public static class StringExtensions
    {
        /// <summary>
        /// Matches a capital after a lowercase letter, or a capital between a capital and a
        /// lowercase letter, so "HTTPServerError" becomes "HTTP Server Error".
        /// </summary>
        public static readonly Regex _prettifyRegex = new Regex(@"(((?<=[a-z])[A-Z])|((?<=[A-Z])[A-Z](?=[a-z])))", RegexOptions.IgnorePatternWhitespace | RegexOptions.Compiled);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Prettify(this string val)
        {
            return _prettifyRegex.Replace(val, " $1");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToPoorText(this string val)
        {
            return "<poortext>" + val + "</poortext>";
        }
    }
}
