namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// What a player can do at a build socket.
    /// </summary>
    public enum SocketOptionType
    {
        Demolish,
        Upgrade,
        ConstructDoor,
        ConstructAirlock,
        EnableFlugs,
        InsertDrone,
    }
}
