namespace SYSALIN.Game.Location
{
    /// <summary>
    /// The player is in the in-game menu.
    /// </summary>
    public class GameMenuGameMode : PlayerGameMode
    {
    }
}
