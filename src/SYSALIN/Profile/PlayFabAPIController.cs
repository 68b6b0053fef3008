using System.Collections.Generic;
using System.Threading.Tasks;

namespace SYSALIN.Profile
{
    /// <summary>
    /// The player's statistics on the game's backend, kept for this session; the tokens statistic
    /// is what achievement claims pay into.
    /// </summary>
    public class PlayFabAPIController
    {
        public enum StatisticAction
        {
            Set,
            Increment,
        }

        public const string TokensStatistic = "Tokens";

        private static PlayFabAPIController _instance;

        public static PlayFabAPIController Instance => _instance ??= new PlayFabAPIController();

        public readonly Dictionary<string, int> statistics = new Dictionary<string, int>();

        /// <summary>
        /// Sets or adds to the player's tokens statistic, which the loaded profile's tokens follow;
        /// completes with true once it is stored.
        /// </summary>
        public Task<bool> PlayerStatAdd(int amount, StatisticAction action)
        {
            var profile = PlayerProfile.instance?.Profile;
            statistics.TryGetValue(TokensStatistic, out int current);
            if (profile != null)
            {
                current = profile.Tokens;
            }
            int value = action == StatisticAction.Increment ? current + amount : amount;
            statistics[TokensStatistic] = value;
            if (profile != null)
            {
                profile.Tokens = value;
            }
            return Task.FromResult(true);
        }
    }
}
