namespace SYSALIN.Ship.Status
{
    /// <summary>
    /// What a ship status event watches in place of its own module: nothing else, or the player
    /// ship's jump state machine.
    /// </summary>
    public enum ShipStatusEventReplacement
    {
        None,
        TriggerOnPlayerShipJumpState
    }
}
