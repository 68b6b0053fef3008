namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The missions' clock.
    /// </summary>
    public class TimeManager
    {
        /// <summary>
        /// Seconds of game time since the start; it stands still while the game is paused.
        /// </summary>
        public double UnpausedTimeSinceStart => UnityEngine.Time.time;
    }
}
