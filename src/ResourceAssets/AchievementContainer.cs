using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Client.Player.Interactions;
using SYSALIN.Game;
using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// Registry of achievement definitions; unlike the defaultable containers it has no default
    /// entry, so callers must pass a GUID that resolves.
    /// </summary>
    [CreateAssetMenu(menuName = "CG/Containers/AchievementContainer", fileName = "AchievementContainer")]
    public class AchievementContainer : ResourceAssetContainer<AchievementContainer, Achievement, AchievementDef>, IContextInfoDataContainer
    {
        /// <summary>
        /// Reads ContextInfo from the resolved def, so a GUID that Get cannot resolve fails here
        /// rather than returning null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IResourceAssetContextInfo GetContext(GUIDUnion guid) => Get(guid).ContextInfo;
    }

    [System.Serializable]
    public partial class AchievementDef : ResourceAssetDef<Achievement>, IPresentableResourceAsset
    {
        [UnityEngine.SerializeField] public ContextInfo
            contextInfo;

        public bool DisplayAsFirstItem => false;

        /// <summary>
        /// Tokens paid out when the achievement is claimed.
        /// </summary>
        [UnityEngine.SerializeField] public int tokens;

        /// <summary>
        /// The asset handed out when the achievement is claimed; null for none.
        /// </summary>
        [UnityEngine.SerializeField] public UnityEngine.Object reward;

        /// <summary>
        /// Set when claiming must not also unlock the starting items.
        /// </summary>
        [UnityEngine.SerializeField] public bool forceStartsUnlocked;

        /// <summary>
        /// The achievement's id on Steam.
        /// </summary>
        public string SteamAPIName => resource != null ? resource.AchievementID : string.Empty;

        public int Tokens => tokens;

        public UnityEngine.Object Reward => reward;

        /// <summary>
        /// The type of the reward; null while there is none.
        /// </summary>
        public System.Type RewardType => reward != null ? reward.GetType() : null;

        public bool ForceStartsUnlocked => forceStartsUnlocked;

        /// <summary>
        /// True while the loaded profile has not completed the achievement, or no profile is
        /// loaded.
        /// </summary>
        public bool IsLocked()
        {
            SYSALIN.Profile.IPlayerAchievements achievements = SYSALIN.Profile.PlayerProfile.instance?.Achievements;
            return achievements == null || !achievements.IsCompleted(Guid);
        }

        /// <summary>
        /// The items claiming this achievement unlocks; empty while it has no asset.
        /// </summary>
        public List<UnlockItemDef> Rewards => resource != null && resource.UnlockableItem != null ? resource.UnlockableItem : new List<UnlockItemDef>();

        /// <summary>
        /// Whether the achievement's metric has reached what completion requires.
        /// </summary>
        public Task<bool> ValidateAchievement()
        {
            if (resource == null)
            {
                return Task.FromResult(false);
            }

            return Task.FromResult(resource.GetCurrentProgress() >= resource.RequiredForCompletion);
        }

        public IResourceAssetContextInfo ContextInfo
        {
            // Setter casts to ContextInfo, so assigning any other IResourceAssetContextInfo
            // implementation throws InvalidCastException.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => contextInfo;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => contextInfo = (ContextInfo)value;
        }
    }
}
