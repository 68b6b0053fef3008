namespace SYSALIN.Cloud
{
    /// <summary>
    /// The keys the cloud profile reader and writer use: the keys of CloudHelper under the names
    /// they call them.
    /// </summary>
    public static class CloudPlayerKeys
    {
        public const string PlayerData = CloudHelper.PLAYER_PROFILE_DATA;
        public const string PlayerLoadout = CloudHelper.PLAYER_LOADOUT;
        public const string ActivePlayerLoadout = CloudHelper.ACTIVE_PERK_LOADOUT;
        public const string PlayerPerks = CloudHelper.PERK_BUFF_LEVELS;
        public const string PlayerPerkLoadouts = CloudHelper.PERK_LOADOUT;
        public const string ShipLoadout = CloudHelper.SHIP_LOADOUT;
        public const string ShipLoadoutProfileIDs = CloudHelper.SHIP_LOADOUT + "IDs";
        public const string Rewards = CloudHelper.REWARDS;
        public const string Metrics = CloudHelper.METRICS;
        public const string Metaquests = CloudHelper.METAQUESTS_COMPLETIONS;
        public const string PreservedSession = CloudHelper.PRESERVED_GAME_SESSION;
        public const string PlayerBlockList = CloudHelper.BLOCKED_PLAYERS;
    }
}
