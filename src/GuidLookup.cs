using System.Collections.Generic;

/// <summary>
/// GUIDs (as text) of assets known by a name, such as a game mode's type name.
/// </summary>
public static class GuidLookup
{
    private static readonly Dictionary<string, string> guids = new Dictionary<string, string>();

    public static void Register(string name, string guid)
    {
        guids[name] = guid;
    }

    /// <summary>
    /// The GUID registered under the name; empty when none is.
    /// </summary>
    public static string GetGuidUnion(string name)
    {
        return name != null && guids.TryGetValue(name, out string guid) ? guid : string.Empty;
    }
}
