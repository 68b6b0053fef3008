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
    }
}
