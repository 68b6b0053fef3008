/// <summary>
/// Whether silent mode is on, and where its cover stands: Open (the switch reachable, silent
/// mode off) or Closed (covered, silent mode off and its mods removed).
/// </summary>
public enum SilentModeState
{
    /// <summary>
    /// Inactive is the default value.
    /// </summary>
    Inactive,
    Active,
    Open,
    Closed
}
