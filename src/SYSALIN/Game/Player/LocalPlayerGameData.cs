using System.Collections.Generic;
using Gameplay.Tags;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// What the game records about the local player: jetpack use, the best sensor capability
    /// seen, and the player's own record (weighed down or not, its tags).
    /// </summary>
    public class LocalPlayerGameData
    {
        /// <summary>
        /// The player's own record.
        /// </summary>
        public class PlayerRecord
        {
            public bool IsWeighed;
            public List<CsTag> Tags = new List<CsTag>();
        }

        public int JetpackUseCount;
        public int MaxRecordedSensorCapability;
        public PlayerRecord playerData = new PlayerRecord();
    }
}
