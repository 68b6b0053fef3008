namespace SYSALIN.Game.Location
{
    /// <summary>
    /// The player is out in space.
    /// </summary>
    public class InSpaceGameMode : PlayerGameMode
    {
    }
}
