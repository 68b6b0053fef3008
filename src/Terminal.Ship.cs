using SYSALIN.Space;

/// <summary>
/// Terminal's ship: the player ship it is built into.
/// </summary>
public partial class Terminal
{
    /// <summary>
    /// The ship the terminal is on; null for a terminal that is on no ship.
    /// </summary>
    public PlayerControlledShip _ship => GetComponentInParent<PlayerControlledShip>();
}
