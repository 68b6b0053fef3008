using ResourceAssets;

namespace SYSALIN
{
    /// <summary>
    /// The game's analytics events about sessions, sent through the AnalyticsManager.
    /// </summary>
    public static class DataAnalyticsManager
    {
        /// <summary>
        /// Sends the start of a session, named after its quest asset ("None" without one).
        /// </summary>
        public static void SendGameStartedEvent(GameSession gameSession)
        {
            AnalyticsManager.Instance.SendGameSessionStart(gameSession?.ActiveQuest?.AssetName ?? "None");
        }

        /// <summary>
        /// Sends the end of a session: whether the players won, the mission time in seconds and
        /// the quest asset's guid.
        /// </summary>
        public static void SendGameCompletedEvent(GameSession gameSession, GameSessionSector room, SYSALIN.Client.GameResults results)
        {
            if (results == null)
            {
                return;
            }

            var questGuid = gameSession?.ActiveQuest != null ? gameSession.ActiveQuest.assetGuid : default;
            AnalyticsManager.Instance.SendGameSessionEnd(results.DidPlayersWin(), results.MissionTime.TotalSeconds, questGuid);
        }
    }
}
