namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Hands out the runtime missions of an objective.
    /// </summary>
    public static class MissionFactory
    {
        /// <summary>
        /// The objective's mission as the session runs it: missions hold their behaviour states
        /// and are run as they are, not copied.
        /// </summary>
        public static Mission FromObjectiveMission(Mission objectiveMission)
        {
            return objectiveMission;
        }
    }
}
