namespace SYSALIN.Profile
{
    public partial class PlayerData
    {
        public PlayerData()
        {
        }

        /// <summary>
        /// A profile made of the parts read from the cloud; the item collection read there is the
        /// unlocked items.
        /// </summary>
        public PlayerData(PlayerProfileData profile, PlayerLoadoutData loadout, CategorisedItemCollection items, PlayerPerkData perks,
            PlayerShipLoadoutData shipLoadouts, PlayerRewardsCollection rewards, PlayerAchievements achievements, IPlayerTrackedMetrics metrics,
            IPlayerMetaquestData metaquests, IPlayerPreservedSessionData preservedSession, IPlayerBlockListData blockList)
        {
            Profile = profile;
            PlayerLoadout = loadout;
            UnlockedItems = items;
            Perks = perks;
            ShipLoadouts = shipLoadouts;
            Rewards = rewards;
            Achievements = achievements;
            Metrics = metrics;
            Metaquests = metaquests;
            PreservedSession = preservedSession;
            PlayerBlockList = blockList;
        }
    }
}
