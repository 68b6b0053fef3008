namespace SYSALIN.Space
{
    /// <summary>
    /// Where the crew ship is: docked, or out in the void.
    /// </summary>
    public enum PlayerControlledShipState
    {
        Docked,
        Void
    }
}
