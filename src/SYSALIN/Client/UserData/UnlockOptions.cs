using System;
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
    }
}
