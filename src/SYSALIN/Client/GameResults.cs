/*
 * Holds the outcome of a finished session: the quest result and statistics, the mission time,
 * difficulty, objectives, rewards, mutators and each player's rank at start. From these it works
 * out whether the players won. It also builds a fresh map of each listed player's current rank,
 * which can be set against the ranks recorded at start.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Client.UserData;
using SYSALIN.Game.Scenarios;
using SYSALIN.Rewards;
using Gameplay.MissionDifficulty;
using Photon.Realtime;
using Gameplay.Mutators;
using Gameplay.Quests;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace SYSALIN.Client
{
    public partial class GameResults
    {
        public readonly QuestResult PlayersQuestResult;
        public readonly Quest Quest;
        public readonly GameSessionStatistics SessionStatistics;
        public readonly TimeSpan MissionTime;
        public readonly DifficultyState DiffState;
        public readonly List<Objective> Objectives;
        public readonly List<RewardModel> XpBundleRewards;
        public readonly ReadOnlyCollection<Mutator> Mutators;
        public readonly int PlayerRankUpStart;
        public readonly long PlayerXpBegin;
        public readonly Dictionary<Photon.Realtime.Player, int> PlayerIndexRankAtStart;
        /// <summary>
        /// This is the only mutable field, so the surviving wave count can be set after
        /// construction.
        /// </summary>
        public int WavesSurvived = 0;

        public bool DidPlayersWin()
        {
            return DidPlayersWin(PlayersQuestResult);
        }

        /// <summary>
        /// Four results count as a win; for example, Success_1_of_2 returns true. Any QuestResult
        /// not listed here counts as a loss.
        /// </summary>
        public static bool DidPlayersWin(QuestResult result)
        {
            return result == QuestResult.Success || result == QuestResult.FinalBossDefeatedEarly ||
                   result == QuestResult.Success_1_of_2 || result == QuestResult.Success_2_of_2;
        }

        /// <summary>
        /// Goes through the players recorded at start and looks up each one's current rank in
        /// PlayerProfileManager, so players who joined later are left out.
        /// </summary>
        public Dictionary<Photon.Realtime.Player, int> GetPlayerIndexAndRanks()
        {
            var ranks = new Dictionary<Photon.Realtime.Player, int>();
            for (var index = 0; index < PlayerIndexRankAtStart.Count; index++)
            {
                // The key list is rebuilt on every pass, and the index follows the dictionary's
                // own key order.
                var player = PlayerIndexRankAtStart.Keys.ToList()[index];
                // The null-forgiving operator only silences the warning. If a player has no
                // profile, reading CurrentRank throws NullReferenceException.
                var playerCurrentRank = PlayerProfileManager.Instance.ProfilesNetWrapper.GetProfile(player)!.CurrentRank;
                
                ranks.Add(player, playerCurrentRank);
            }

            return ranks;
        }
    }
}
