namespace SYSALIN.Space
{
    /// <summary>
    /// One per-run stat: its base and the bonus on top, in percent.
    /// </summary>
    public class LotStat
    {
        public float BaseStat;
        public float ModValue;
    }
}
