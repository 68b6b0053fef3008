namespace SYSALIN.Client.Player.Interactions.Build
{
    /// <summary>
    /// Whose hull a build socket belongs to: a player's ship or a ship no player controls.
    /// </summary>
    public enum PlayerType
    {
        Player,
        NonPlayer,
    }
}
