namespace SYSALIN.Game.Location
{
    /// <summary>
    /// The player is using the order wheel.
    /// </summary>
    public class OrderWheelGameMode : PlayerGameMode
    {
    }
}
