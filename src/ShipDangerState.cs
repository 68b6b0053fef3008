/// <summary>
/// Overall danger state of the ship.
/// </summary>
public enum ShipDangerState
{
    /// <summary>
    /// Clear is the default value.
    /// </summary>
    Clear,
    Warning,
    /// <summary>
    /// The ship is under attack.
    /// </summary>
    ATTACKED,
    /// <summary>
    /// Raiders are near the ship.
    /// </summary>
    Raider,
    /// <summary>
    /// An elite enemy is near the ship.
    /// </summary>
    Elite
}
