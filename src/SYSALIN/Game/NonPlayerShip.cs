namespace SYSALIN.Game
{
    /// <summary>
    /// A ship built like a player's (hull, sockets, modules) that no player controls, such as a
    /// trader's; what is taken down on it is for trade.
    /// </summary>
    public class NonPlayerShip : SYSALIN.Space.PlayerControlledShip
    {
    }
}
