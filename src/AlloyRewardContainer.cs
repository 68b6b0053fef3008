/*
 * Asset container that maps AlloyReward resources to their AlloyRewardDef entries. It reports the
 * unlock category chosen on the asset and looks up a resource's context info by guid.
 */
using System.Runtime.CompilerServices;
using ResourceAssets;
using UnityEngine;

[CreateAssetMenu(fileName = "AlloyRewardContainer", menuName = "CG/Containers/AlloyRewardContainer")]
public class AlloyRewardContainer : ResourceAssets.ResourceAssetContainer<AlloyRewardContainer, AlloyReward, AlloyRewardDef>, IContextInfoDataContainer, IResourceAssetContainer, IUnlockableDataContainer
{
    [SerializeField] public IUnlockableDataContainer.EUnlockCategory category;

    public IUnlockableDataContainer.EUnlockCategory Category
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => category;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IResourceAssetContextInfo GetContext(GUIDUnion guid)
    {
        // The null-conditional returns null instead of throwing when Get yields no def for the
        // guid.
        return Get(guid)?.ContextInfo;
    }
}
