namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// The warp into the next sector, as an event of the run's event line.
    /// </summary>
    public class SectorWarpEvent : SessionEvent
    {
    }
}
