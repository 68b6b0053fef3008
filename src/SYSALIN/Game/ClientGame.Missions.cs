namespace SYSALIN.Game
{
    public partial class ClientGame
    {
        /// <summary>
        /// What the game keeps about the mission being played: how many runs of it were made.
        /// </summary>
        public class ActiveMissionData
        {
            public int NumMissionRun;
        }

        public readonly ActiveMissionData ActiveMission = new ActiveMissionData();

        public ActiveMissionData GetActiveMissionData()
        {
            return ActiveMission;
        }
    }
}
