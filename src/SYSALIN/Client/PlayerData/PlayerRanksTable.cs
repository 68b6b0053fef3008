/*
 * Holds player rank data. PlayerRankEntry describes one rank: its three title parts, per-rank and
 * cumulative experience, sprites, colour and rewards. PlayerRanksTable is a ScriptableObject
 * loaded on first use from Resources. It finds entries by rank number in titles or favorLevels. An
 * editor context menu rebuilds each title's cumulative experience from its per-rank amount.
 */
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Rewards;
using UnityEngine;
using Sirenix.OdinInspector;
using UnityEngine.Serialization;

namespace SYSALIN.Client.PlayerData
{
    [System.Serializable]
    public class PlayerRankEntry
    {
        public PlayerTitlePrefix titlePrefix;
        public PlayerTitle title;
        public PlayerTitleSuffix titleSuffix;
        public int rank;
        /// <summary>
        /// Running total up to and including this rank, filled in by UpdateExperience from rankExp.
        /// </summary>
        public long experience;
        /// <summary>
        /// Experience needed for this rank alone; UpdateExperience sums these in array order.
        /// </summary>
        public long rankExp;
        public Sprite Ornamental;
        public Sprite Glow;
        public Sprite Front;
        public RankColor RankColor;
        [FormerlySerializedAs("AscensionRankRewards")] public List<RewardModel> RankSpecificCosmeticRewards;
        /// <summary>
        /// Joins the enum names of prefix, title and suffix with single spaces, turning their
        /// underscores into spaces as well.
        /// </summary>
        public string ReadableTitle => UnderscoreToSpaces(titlePrefix.ToString()) + " " + UnderscoreToSpaces(title.ToString()) +
                                       " " + UnderscoreToSpaces(titleSuffix.ToString());

        public string UnderscoreToSpaces(string str)
        {
            return str.Replace('_', ' ');
        }
    }

    public class PlayerRanksTable : ScriptableObject
    {
        public const int PLAYER_RANK_RT_WIDTH = 256;
        public const int PLAYER_RANK_RT_HEIGHT = 256;
        public const string FilePath = "DataTables/PlayerRanksTable";
        
        public static PlayerRanksTable _instance;
        public PlayerRankEntry[] titles;
        public PlayerRankEntry[] favorLevels;
        public long FavorXpPerRank;
        
        [SerializeReference]
        public List<PlayerFavorRankRewardConfig> RewardsSetup;
        /// <summary>
        /// The asset is loaded on the first access. If the load returns null, _instance stays null
        /// and every later access tries the load again.
        /// </summary>
        public static PlayerRanksTable Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = Resources.Load<PlayerRanksTable>(FilePath);
                }
                return _instance;
            }
        }

        /// <summary>
        /// Ranks of zero or below never match. Otherwise it returns the first title whose rank is
        /// equal, so a duplicate rank resolves to the entry that comes earliest in the array.
        /// </summary>
        public bool TryFindEntryByRank(int rank, out PlayerRankEntry playerRankEntry)
        {
            if (rank <= 0)
            {
                playerRankEntry = null;
                return false;
            }

            playerRankEntry = titles.FirstOrDefault(x => x.rank == rank);
            return playerRankEntry != null;
        }

        /// <summary>
        /// Returns null when no favour level has this rank; there is no check on the value of rank.
        /// </summary>
        public PlayerRankEntry GetFavorLevelInfo(int rank)
        {
            return  favorLevels.FirstOrDefault(x=>x.rank == rank);
        }
        
        [ContextMenu("Update Experience based on Rank XP")]
        public void UpdateExperience()
        {
            long total = 0;
            // The order of the titles array sets the totals. For example, rankExp values of 100,
            // 150 and 200 give experience values of 100, 250 and 450.
            for (var i = 0; i < titles.Length; i++)
            {
                var title = titles[i];
                total += title.rankExp;
                title.experience = total;
            }
        }

        [ContextMenu("Generate Experience Numbers")]
        public void GenerateExperience()
        {

        }
    }
}
