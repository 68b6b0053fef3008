using System.Text;

namespace UI
{
    /// <summary>
    /// Case conversions for text shown in the UI and for class names built from enum values.
    /// </summary>
    public static class StringCaseExtensions
    {
        /// <summary>
        /// "VeryRare" becomes "VERY_RARE": an underscore before each inner capital, all upper case.
        /// </summary>
        public static string PascalToUpperCaseConversion(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            var builder = new StringBuilder(text.Length + 4);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (i > 0 && char.IsUpper(c) && text[i - 1] != '_' && !char.IsUpper(text[i - 1]))
                {
                    builder.Append('_');
                }

                builder.Append(char.ToUpperInvariant(c));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Upper-cases the first letter of every word and leaves the rest as it is.
        /// </summary>
        public static string CapitalizeByWord(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            var chars = text.ToCharArray();
            bool wordStart = true;
            for (int i = 0; i < chars.Length; i++)
            {
                if (char.IsWhiteSpace(chars[i]))
                {
                    wordStart = true;
                }
                else if (wordStart)
                {
                    chars[i] = char.ToUpperInvariant(chars[i]);
                    wordStart = false;
                }
            }

            return new string(chars);
        }
    }
}
