namespace SYSALIN.Game.Location
{
    /// <summary>
    /// The player is dead.
    /// </summary>
    public class DeadGameMode : PlayerGameMode
    {
    }
}
