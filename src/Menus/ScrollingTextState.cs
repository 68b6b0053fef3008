using System.Collections.Generic;

/// <summary>
/// The texts scrolling across the screen (tickers), which a level change clears.
/// </summary>
public static class ScrollingTextState
{
    public static readonly List<string> Active = new List<string>();

    public static void Add(string text) => Active.Add(text);

    public static void ClearAll() => Active.Clear();
}
