using System;
using System.Collections.Generic;
using ResourceAssets;

namespace SYSALIN.Client.UserData
{
    [Serializable]
    public class UnlockOptions
    {
        public UnlockCriteriaType UnlockCriteria;
        public int RankRequirement;
        public PerkBuffRef RequiredPerk;
        public AchievementRef RequiredAchievement;
        public GameDLCRef RequiredDLC;
        /// <summary>
        /// Extra XP tied to this unlock.
        /// </summary>
        public int CompensationXP;

        /// <summary>
        /// The operations (buy, study...) an item offers while it cannot be unlocked yet; null when
        /// it offers none.
        /// </summary>
        [NonSerialized]
        public List<string> Operations;

        /// <summary>
        /// Set by code for Manual unlocks.
        /// </summary>
        [NonSerialized]
        public bool ManuallyUnlocked;

        [NonSerialized]
        public bool Initialized;

        /// <summary>
        /// The rank that unlocks the item for rank criteria.
        /// </summary>
        public int RankToUnlock => RankRequirement;

        public GUIDUnion AchievementGuid => RequiredAchievement != null ? RequiredAchievement.GUID : default;

        /// <summary>
        /// False for items no rule can ever unlock.
        /// </summary>
        public bool CanUnlock => UnlockCriteria != UnlockCriteriaType.Never;

        public void Init()
        {
            Initialized = true;
        }

        /// <summary>
        /// Whether the local player has the item: Always and Never answer at once, rank rules
        /// compare the profile's rank, Manual answers what code set; purchases, perks, achievements
        /// and DLC count as not owned unless code sets the item unlocked.
        /// </summary>
        public bool IsUnlocked()
        {
            switch (UnlockCriteria)
            {
                case UnlockCriteriaType.Always:
                    return true;
                case UnlockCriteriaType.Never:
                    return false;
                case UnlockCriteriaType.PlayerRank:
                case UnlockCriteriaType.LobbyRank:
                    var profile = SYSALIN.Profile.PlayerProfile.instance?.Profile;
                    return ManuallyUnlocked || (profile != null && profile.Rank >= RankRequirement);
                default:
                    return ManuallyUnlocked;
            }
        }
    }
}
