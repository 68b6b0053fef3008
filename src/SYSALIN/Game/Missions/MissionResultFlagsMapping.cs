namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The flag that stands for a mission result, for the checks that take several results at once.
    /// </summary>
    public static class MissionResultFlagsMapping
    {
        public static MissionResultFlags ToFlags(this MissionResult result)
        {
            switch (result)
            {
                case MissionResult.Accepted: return MissionResultFlags.Accepted;
                case MissionResult.Cancelled: return MissionResultFlags.Cancelled;
                case MissionResult.Completed:
                case MissionResult.Success:
                case MissionResult.PASS:
                    return MissionResultFlags.Completed;
                case MissionResult.Failed:
                case MissionResult.FAIL:
                    return MissionResultFlags.Failed;
                default: return 0;
            }
        }
    }
}
