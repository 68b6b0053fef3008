using System;

namespace Client.Player.Interactions
{
    public partial class ContextInfo
    {
        /// <summary>
        /// The resource key (runtime key of a tag) given to what this context summons.
        /// </summary>
        [NonSerialized]
        public string key;

        /// <summary>
        /// The game event this context runs.
        /// </summary>
        public GameEventKey eventRef = new GameEventKey();

        /// <summary>
        /// Names a game event by its key (e.g. "GE:CharacterAura").
        /// </summary>
        [Serializable]
        public class GameEventKey
        {
            public string Key;
        }
    }
}
