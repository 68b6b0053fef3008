/*
 * Holds the reward pool defs, exposes the unlock category set on the asset, and looks up a reward
 * pool's context info by GUID.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace ResourceAssets
{
    [CreateAssetMenu(fileName = "RewardPoolContainer", menuName = "CG/Containers/RewardPoolContainer")]
    public class RewardPoolContainer : ResourceAssetContainer<RewardPoolContainer, RewardPool, RewardPoolDef>, IUnlockableDataContainer, IContextInfoDataContainer
    {
        [SerializeField] public IUnlockableDataContainer.EUnlockCategory category;
        public RewardPoolRef TokenReimbursementLootbox;

        public IUnlockableDataContainer.EUnlockCategory Category
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => category;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IResourceAssetContextInfo GetContext(GUIDUnion guid)
        {
            for (int i = 0; i < Assets.Length; i++)
            {
                // This is a linear scan in which the first match wins; a GUID not held here gives
                // null.
                if (Assets[i].GUID == guid)
                {
                    return Assets[i].ContextInfo;
                }
            }

            return null;
        }
    }
}
