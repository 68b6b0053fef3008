namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// VoidJumpTravellingUnstable as the jump displays read it: an unstable travel is never
    /// stable, and has an interdiction while one is timed.
    /// </summary>
    public partial class VoidJumpTravellingUnstable
    {
        public bool hadInterdiction => DurationUntilInterdiction != -1;

        public bool isStable => false;
    }
}
