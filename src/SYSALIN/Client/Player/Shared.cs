namespace SYSALIN.Client
{
    /// <summary>
    /// Values shared by the client's systems.
    /// </summary>
    public static class Shared
    {
        /// <summary>
        /// The running game.
        /// </summary>
        public static class Game
        {
            /// <summary>
            /// The game's time.
            /// </summary>
            public static class Time
            {
                /// <summary>
                /// The inverse of the game's time multiplier: 0.5 when the game runs twice as fast;
                /// 1 when the multiplier is not positive.
                /// </summary>
                public static float InverselyProportionalTimescale
                {
                    get
                    {
                        var multiplier = GameLoopManager.GameInformation.TimeMultiplier;
                        return multiplier > 0f ? 1f / multiplier : 1f;
                    }
                }
            }
        }
    }
}
