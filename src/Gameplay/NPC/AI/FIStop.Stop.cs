namespace Gameplay.NPC.AI
{
    /// <summary>
    /// What a flight instruction leaves the ship doing once it is complete.
    /// </summary>
    public enum OnComplete
    {
        None,
        Hover
    }

    /// <summary>
    /// FIStop as the timed actions set it up: the speed to brake from, the simulation tick period,
    /// what the ship does once at rest, and the ticks the stop is given.
    /// </summary>
    public partial class FIStop
    {
        public float StartSpeed;
        public float TickPeriod;
        public OnComplete Completion;
        public int Ticks;

        /// <summary>
        /// Sets the stop up to brake from <paramref name="speed"/> over <paramref name="ticks"/>
        /// ticks of <paramref name="period"/> seconds, then do <paramref name="onComplete"/>.
        /// </summary>
        public void Stop(float speed, float period, OnComplete onComplete, int ticks)
        {
            StartSpeed = speed;
            TickPeriod = period;
            Completion = onComplete;
            Ticks = ticks;
        }
    }
}
