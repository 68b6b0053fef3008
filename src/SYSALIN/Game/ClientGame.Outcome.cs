using SYSALIN.Client.UserData;

namespace SYSALIN.Game
{
    public partial class ClientGame
    {
        /// <summary>
        /// Whether the ended game was won: null while it runs or when it ended without a result,
        /// false for a defeat, a draw or a preserve, true for every kind of win.
        /// </summary>
        public bool? GameOutcome
        {
            get
            {
                if (gameState != ClientGameState.Ended)
                {
                    return null;
                }

                switch (PlayersQuestResult)
                {
                    case QuestResult.None:
                        return null;
                    case QuestResult.Defeat:
                    case QuestResult.Draw:
                    case QuestResult.Preserve:
                        return false;
                    default:
                        return true;
                }
            }
        }
    }
}
