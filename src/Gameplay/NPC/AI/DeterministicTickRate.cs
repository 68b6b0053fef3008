using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// The fixed tick the NPC simulation runs on: TicksPerSecond ticks a second of game time, so
    /// every machine steps the NPCs by the same DeltaTime.
    /// </summary>
    public static class DeterministicTickRate
    {
        public const int TicksPerSecond = 20;

        /// <summary>Seconds one tick stands for.</summary>
        public const float DeltaTime = 1f / TicksPerSecond;

        /// <summary>Whole ticks since the game started.</summary>
        public static int ElapsedTicks => (int)(Time.time * TicksPerSecond);

        /// <summary>Game time at the last whole tick, in milliseconds.</summary>
        public static int ElapsedTimeMilliseconds => ElapsedTicks * (1000 / TicksPerSecond);
    }
}
