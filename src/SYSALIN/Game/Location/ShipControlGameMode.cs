namespace SYSALIN.Game.Location
{
    /// <summary>
    /// The player is at a ship control.
    /// </summary>
    public class ShipControlGameMode : PlayerGameMode
    {
    }
}
