namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// The stable travel as the HUD reads it: when it began on the room's clock (seconds), and
    /// the range its stable time is drawn from.
    /// </summary>
    public partial class VoidJumpTravellingStable
    {
        /// <summary>
        /// The room's time in seconds when the stable travel began; 0 before it began.
        /// </summary>
        public double enteredUnstableTime => enterTimestamp == -1 ? 0d : (uint)enterTimestamp / 1000.0;

        /// <summary>
        /// The travel's wait range: from the minimum to the maximum stable duration, in seconds.
        /// </summary>
        public ScenarioEvent scenarioEvent => new ScenarioEvent(MIN_TRAVEL_BEFORE_UNSTABLE_DURATION_MS / 1000f, MAX_TRAVEL_BEFORE_UNSTABLE_DURATION_MS / 1000f);

        public class ScenarioEvent
        {
            public readonly WaitDurationEntry waitDuration;

            public ScenarioEvent(float minSeconds, float maxSeconds)
            {
                waitDuration = new WaitDurationEntry(new WaitRange(minSeconds, maxSeconds));
            }
        }

        public class WaitDurationEntry
        {
            public readonly WaitRange waitDurationBeh;

            public WaitDurationEntry(WaitRange range)
            {
                waitDurationBeh = range;
            }
        }

        /// <summary>
        /// A wait of at least minWaitTimeSecond, drawn up to randomWaitBufferSecond.
        /// </summary>
        public class WaitRange
        {
            public readonly float minWaitTimeSecond;
            public readonly float randomWaitBufferSecond;

            public WaitRange(float minWaitTimeSecond, float randomWaitBufferSecond)
            {
                this.minWaitTimeSecond = minWaitTimeSecond;
                this.randomWaitBufferSecond = randomWaitBufferSecond;
            }
        }
    }
}
