using System.Collections.Generic;
using System.Linq;

namespace SYSALIN.Client
{
    public partial class GameResults
    {
        /// <summary>
        /// One entry per player of the game, in the order the players were recorded at its start.
        /// </summary>
        public List<PlayerScore> Scores =>
            PlayerIndexRankAtStart == null
                ? new List<PlayerScore>()
                : PlayerIndexRankAtStart.Keys.Where(p => p != null).Select(p => new PlayerScore(p)).ToList();

        /// <summary>
        /// A player's line in the game's results.
        /// </summary>
        public class PlayerScore
        {
            public readonly Photon.Realtime.Player Player;

            public PlayerScore(Photon.Realtime.Player player)
            {
                Player = player;
            }
        }
    }
}
