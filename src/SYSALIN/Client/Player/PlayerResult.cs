using System;

namespace SYSALIN.Client.Player
{
    /// <summary>
    /// A player's experience after a build result: whose it is and their new total.
    /// </summary>
    [Serializable]
    public class PlayerResult
    {
        public int playerId;
        public int newXp;

        public PlayerResult()
        {
        }

        public PlayerResult(int playerId, int newXp)
        {
            this.playerId = playerId;
            this.newXp = newXp;
        }
    }
}
