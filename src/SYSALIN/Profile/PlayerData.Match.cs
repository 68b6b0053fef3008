namespace SYSALIN.Profile
{
    public partial class PlayerData
    {
        /// <summary>
        /// The player's level: the rank the profile's experience gives.
        /// </summary>
        public int level => Profile?.Rank ?? 0;
        public int Team;

        /// <summary>
        /// Whether the player's team is one of custom colour, which keeps its team when a profile
        /// loads.
        /// </summary>
        public bool IsCustomColorTeam;

        public int Wins;
        public int Losses;
        public SkillRanking SkillRank;

        /// <summary>
        /// The match the player is in; empty outside a match.
        /// </summary>
        public string inGameMatchInfo;
    }

    /// <summary>
    /// A player's skill rank; NA until one is given.
    /// </summary>
    public enum SkillRanking
    {
        NA,
    }
}
