namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// How a behaviour state came out: none while it runs, then success or fail.
    /// </summary>
    public enum MissionBehaviourResult
    {
        none,
        success,
        fail
    }
}
