using System.Collections.Generic;

namespace UI.Core
{
    /// <summary>
    /// The game data the UI looks rewards up in: game settings, by player, by rewards, hold the
    /// references of every unique reward instance, each a symbol (the reward's GUID as text) and a
    /// value (a Provider for rewards shown by icon).
    /// </summary>
    public class Data
    {
        public static Data Instance { get; } = new Data();

        public GameSettingsData GameSettings = new GameSettingsData();

        /// <summary>
        /// The settings section of the data.
        /// </summary>
        public class GameSettingsData
        {
            public PlayerSettings Player = new PlayerSettings();
        }

        /// <summary>
        /// The player's part of the settings.
        /// </summary>
        public class PlayerSettings
        {
            public RewardSettings Rewards = new RewardSettings();
        }

        /// <summary>
        /// The rewards' part of the player settings.
        /// </summary>
        public class RewardSettings
        {
            public RewardReferences IReferences = new RewardReferences();
        }

        /// <summary>
        /// Every unique reward instance registered.
        /// </summary>
        public class RewardReferences
        {
            public readonly List<RewardInstance> UniqueInstances = new List<RewardInstance>();
        }

        /// <summary>
        /// One reward instance: its symbol and its value.
        /// </summary>
        public class RewardInstance
        {
            public string Symbol;
            public object Value;

            public RewardInstance(string symbol, object value)
            {
                Symbol = symbol;
                Value = value;
            }
        }
    }
}
