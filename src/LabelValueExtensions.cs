using System.Globalization;
using UnityEngine.UIElements;

/// <summary>
/// Reads the number a label shows.
/// </summary>
public static class LabelValueExtensions
{
    /// <summary>
    /// The label's text as a number, ignoring anything after it ("1200 XP" gives 1200); 0 when it
    /// starts with no number.
    /// </summary>
    public static double GetTotalValue(this Label label)
    {
        string text = label?.text?.Trim();
        if (string.IsNullOrEmpty(text))
            return 0;

        int end = 0;
        while (end < text.Length && (char.IsDigit(text[end]) || text[end] == '.' || (end == 0 && text[end] == '-')))
            end++;

        return double.TryParse(text.Substring(0, end), NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : 0;
    }
}
