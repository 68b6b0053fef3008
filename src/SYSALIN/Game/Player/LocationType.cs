namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The kinds of ship location a player can be at.
    /// </summary>
    public enum LocationType
    {
        None,
        Airlock,
        EscapePod,
        Hangar,
    }
}
