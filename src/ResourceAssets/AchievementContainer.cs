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
    public class AchievementDef : ResourceAssetDef<Achievement>, IPresentableResourceAsset
    {
        [UnityEngine.SerializeField] public ContextInfo
            contextInfo;

        public bool DisplayAsFirstItem => false;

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
