namespace SYSALIN.Game.Location
{
    /// <summary>
    /// The player is inactive.
    /// </summary>
    public class InactiveGameMode : PlayerGameMode
    {
    }
}
