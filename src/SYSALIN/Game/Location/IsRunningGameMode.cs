namespace SYSALIN.Game.Location
{
    /// <summary>
    /// The player is running.
    /// </summary>
    public class IsRunningGameMode : PlayerGameMode
    {
    }
}
