/// <summary>
/// Overall danger state of the ship.
/// </summary>
public enum ShipDangerState
{
    /// <summary>
    /// Clear is the default value.
    /// </summary>
    Clear,
    Warning
}
