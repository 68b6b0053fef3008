using System;
using System.Collections.Generic;

/// <summary>
/// A shop filter that lets through the names containing the filter text, with the match kinds
/// it accepts.
/// </summary>
public class MatchesNameFilter
{
    public readonly string FilterText;

    public readonly HashSet<int> AcceptedMatches = new HashSet<int>();

    public MatchesNameFilter(string filterText)
    {
        FilterText = filterText ?? string.Empty;
    }

    public void AddMatch(int match)
    {
        AcceptedMatches.Add(match);
    }

    /// <summary>
    /// Whether the name contains the filter text, ignoring case; any name passes an empty filter.
    /// </summary>
    public bool Matches(string name)
    {
        return FilterText.Length == 0 || (name != null && name.IndexOf(FilterText, StringComparison.OrdinalIgnoreCase) >= 0);
    }
}
