namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// What every scenario of the game shares: when it started and whether it has ended.
    /// </summary>
    public abstract class BaseScenario
    {
        public float StartTime;
        public bool HasEnded;

        public void MarkStarted()
        {
            StartTime = UnityEngine.Time.time;
            HasEnded = false;
        }

        public void MarkEnded()
        {
            HasEnded = true;
        }
    }
}
