using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// The game's clock for timed gameplay effects: seconds of running game time, which stand still
    /// while the game is paused.
    /// </summary>
    public static class GameTimeManager
    {
        /// <summary>
        /// Seconds of game time since the game started.
        /// </summary>
        public static double ActiveTime => Time.timeAsDouble;
    }
}
