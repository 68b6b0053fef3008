using SYSALIN.Client.UserData;

namespace SYSALIN.Client
{
    public partial class GameResults
    {
        /// <summary>
        /// How the quest of the game ended; None until the end sets it.
        /// </summary>
        public QuestResult Result = QuestResult.None;

        /// <summary>
        /// Whether the game ended in a win of any kind.
        /// </summary>
        public bool Win => Result == QuestResult.Victory
            || Result == QuestResult.Success
            || Result == QuestResult.FinalBossDefeatedEarly
            || Result == QuestResult.Success_2_of_2
            || Result == QuestResult.HubWin
            || Result == QuestResult.StationWin
            || Result == QuestResult.SurvivorWin;
    }
}
