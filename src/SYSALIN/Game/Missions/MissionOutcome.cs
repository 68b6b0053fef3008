using SYSALIN.Client.UserData;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// How a mission came out: the side that won, a draw, or nothing yet.
    /// </summary>
    public struct MissionOutcome
    {
        public QuestResult Winner;
    }
}
