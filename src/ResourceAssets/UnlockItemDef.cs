using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Ship.Object;
using SYSALIN.Client.UserData;
using UnityEngine;
using UnityEngine.Serialization;

namespace ResourceAssets
{
    [System.Serializable]
    public class UnlockItemDef : ResourceAssetDef<UnityEngine.Object>, IUnlockRequirementOptions, SYSALIN.Profile.ItemDef, IPresentableResourceAsset
    {
        [UnityEngine.SerializeField] public Client.Player.Interactions.ContextInfo contextInfo;

        public bool DisplayAsFirstItem => false;

        /// <summary>
        /// Only a ContextInfo asset can be stored; setting anything else clears it.
        /// </summary>
        public IResourceAssetContextInfo ContextInfo
        {
            get => contextInfo;
            set => contextInfo = value as Client.Player.Interactions.ContextInfo;
        }

        /// <summary>
        /// What equipping the item takes from a loadout's limit.
        /// </summary>
        public int cost;

        public int Cost => cost;

        /// <summary>
        /// Set on rewards that only the server hands out.
        /// </summary>
        public UnityEngine.Object axiom;

        [UnityEngine.SerializeField] public UnlockOptions unlockOptions;
        /// <summary>
        /// New entries default to Common rarity.
        /// </summary>
        public RarityType rarity = RarityType.Common;
        
        public UnlockOptions UnlockOptions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => unlockOptions;
        }

        /// <summary>
        /// Takes the id from the asset itself while the entry has none yet.
        /// </summary>
        public void Init()
        {
            if (assetGuid.IsUnassigned() && resource != null)
            {
                assetGuid = GUIDUnion.Of(resource);
            }
        }

        /// <summary>
        /// The achievements that hand this item out as a reward.
        /// </summary>
        public List<AchievementDef> FindAchievements()
        {
            List<AchievementDef> found = new List<AchievementDef>();
            AchievementContainer container = AchievementContainer.Instance;

            if (container == null)
            {
                return found;
            }

            foreach (AchievementDef achievement in container.Assets)
            {
                if (achievement == null)
                {
                    continue;
                }

                if (achievement.Rewards.Exists(reward => reward != null && reward.Guid == Guid))
                {
                    found.Add(achievement);
                }
            }

            return found;
        }
    }
}
