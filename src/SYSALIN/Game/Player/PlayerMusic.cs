namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The player's music cues: when each warning may sound again (Time.time).
    /// </summary>
    public class PlayerMusic
    {
        /// <summary>
        /// The temperature warning stays quiet until this time.
        /// </summary>
        public float temperatureWarning;
    }
}
