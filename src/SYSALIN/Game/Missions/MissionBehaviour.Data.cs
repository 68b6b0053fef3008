namespace SYSALIN.Game.Missions
{
    public abstract partial class MissionBehaviour
    {
        /// <summary>
        /// The data asset of the mission this behaviour runs in; null before it runs.
        /// </summary>
        public MissionData Data => OwnerMission != null ? OwnerMission.MyMissionData : null;
    }
}
