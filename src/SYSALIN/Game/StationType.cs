namespace SYSALIN.Game
{
    /// <summary>
    /// The station of the ship a player mans.
    /// </summary>
    public enum StationType
    {
        None,
        Helm
    }
}
