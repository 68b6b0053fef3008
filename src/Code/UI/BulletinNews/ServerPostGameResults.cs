using System.Collections.Generic;
using Code.UI.Localization;

namespace SYSALIN.Client
{
    /// <summary>
    /// The post-game results that the server sent: its response, whose Result holds the game's
    /// results.
    /// </summary>
    public class ServerPostGameResults
    {
        public ServerPostGameResponse _result;
    }

    /// <summary>
    /// The server's post-game response.
    /// </summary>
    public class ServerPostGameResponse
    {
        public ServerPostGameData Result;
    }

    /// <summary>
    /// What the server's post-game response carries.
    /// </summary>
    public class ServerPostGameData
    {
        public GameResults _gameResults;

        /// <summary>
        /// The player's totals over all games.
        /// </summary>
        public Dictionary<LootEvent, long> HistoricalData = new Dictionary<LootEvent, long>();
    }
}
