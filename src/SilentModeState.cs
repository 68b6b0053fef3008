/// <summary>
/// Whether silent mode is on.
/// </summary>
public enum SilentModeState
{
    /// <summary>
    /// Inactive is the default value.
    /// </summary>
    Inactive,
    Active
}
