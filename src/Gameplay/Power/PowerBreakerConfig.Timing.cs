using UnityEngine;

namespace Gameplay.Power
{
    public partial class PowerBreakerConfig
    {
        /// <summary>
        /// Seconds a breaker at power 1 takes to heat from 0 to its trip point.
        /// </summary>
        public float BreakTime = 10f;

        /// <summary>
        /// Maps a random 0-1 draw to the system temperature at which the next breaker is broken.
        /// </summary>
        public AnimationCurve TemperatureRange = AnimationCurve.Linear(0f, 0f, 1f, 1f);

        /// <summary>
        /// Extra heat per second for each breaker that is on while the system overloads.
        /// </summary>
        public float BreakerTimePenalty;

        /// <summary>
        /// Whether players may switch breakers at all.
        /// </summary>
        public bool AllowBreakerChange = true;

        /// <summary>
        /// 0: every client updates every cycle; 1: only the owner does, the others every third cycle.
        /// </summary>
        public int UpdateEveryCycle;

        /// <summary>
        /// Every how many cycles this client updates the breakers.
        /// </summary>
        [System.NonSerialized]
        public int UpdateFrequency = 1;
    }
}
