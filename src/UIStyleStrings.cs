using System;
using System.Collections.Generic;

public static class UIStyleStrings
{
    public static readonly Dictionary<Enum, string> EnumStringTable = new Dictionary<Enum, string>
    {
    };

    public const string TRUE = "true";
    public const string FALSE = "false";

    /// <summary>
    /// This extension method is used over the default ToString method for enums. We need to spesify that the string need to be lowercase for our USS style sheet selectors.
    /// </summary>
    public static string AsStyleString(this Enum e)
    {
        if(EnumStringTable.ContainsKey(e))
        {
            return UIStyleStrings.EnumStringTable[e];
        }
        else
        {
            return e.ToString().ToLowerInvariant();
        }
    }

    /// <summary>
    /// Returns the lowercase "true" or "false" to match the selector strings in the style sheets.
    /// </summary>
    public static string AsStyleString(this bool b)
    {
        return b ? TRUE : FALSE;
    }
}
