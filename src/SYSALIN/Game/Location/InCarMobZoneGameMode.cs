namespace SYSALIN.Game.Location
{
    /// <summary>
    /// The player is in a zone of vehicles and gravity.
    /// </summary>
    public class InCarMobZoneGameMode : PlayerGameMode
    {
    }
}
