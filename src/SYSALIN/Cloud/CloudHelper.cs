/*
 * String keys for cloud-stored player data, kept as constants so each reader and writer uses the
 * same spelling.
 */
namespace SYSALIN.Cloud
{
    public static class CloudHelper
    {
        /// <summary>
        /// The only key ending in an underscore, shaped as a prefix that other text is appended to.
        /// </summary>
        public const string SHIP_LOADOUT = "ShipLoadout_";
        public const string PLAYER_LOADOUT = "PlayerLoadout";
        public const string PLAYER_PROFILE_DATA = "PlayerProfileData";
        public const string UNLOCK = "Unlock";
        public const string PERK_BUFF_LEVELS = "PerkBuffLevels";
        public const string REWARDS = "Rewards";
        public const string ACHIEVEMENT_COMPLETE = "AchievementComplete";
        public const string ACHIEVEMENT_CLAIMED = "AchievementClaimed";
        public const string METRICS = "Metrics";
        /// <summary>
        /// Name and value differ: this key stores under MetaquestTimes, not a completions name.
        /// </summary>
        public const string METAQUESTS_COMPLETIONS = "MetaquestTimes";
        public const string PERK_LOADOUT = "PerkLoadout";
        public const string ACTIVE_PERK_LOADOUT = "ActivePerkLoadout";
        public const string PRESERVED_GAME_SESSION = "PreservedSession";
        public const string BLOCKED_PLAYERS = "BlockedPlayers";
    }
}
