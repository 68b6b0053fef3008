using SYSALIN.Space;

/// <summary>
/// The ship a status belongs to.
/// </summary>
public partial class ShipStatus
{
    /// <summary>
    /// The player-controlled ship this status sits on; null on any other ship.
    /// </summary>
    public PlayerControlledShip OwnerShipController => GetComponentInParent<PlayerControlledShip>();

    /// <summary>
    /// The ship this status belongs to, as the status events name it.
    /// </summary>
    public PlayerControlledShip OwnerShip => OwnerShipController;
}
