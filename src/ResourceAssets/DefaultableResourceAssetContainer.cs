using System.Runtime.CompilerServices;
using Client.Player.Interactions;
using UnityEngine;

namespace ResourceAssets
{
    public class DefaultableResourceAssetContainer<U, T, V> : ResourceAssetContainer<U, T, V>, IDefaultableResourceContainer, IUnlockableDataContainer, IContextInfoDataContainer where U : ResourceAssetContainerBase where T : Object where V : ResourceAssetDef<T>, IPresentableResourceAsset
    {
        [SerializeField] public IUnlockableDataContainer.EUnlockCategory category;
        [SerializeField] public ResourceAssetRef defaultAsset;

        [SerializeField]
        public bool firstListingIsDefaultFallback;

        public IUnlockableDataContainer.EUnlockCategory Category
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => category;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsDefaultAssetUnset() => defaultAsset.IsNoneOrNull;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public V GetDefault()
        {
            if (IsDefaultAssetUnset())
            {
#if UNITY_EDITOR
                if (firstListingIsDefaultFallback)
                    return Get(0);
                else
                {
                    Debug.LogError($"Default {typeof(T).Name} reference is null! Defaulting to first item!");
                    return Get(0);
                }
#else
                return Get(0);
#endif
            }

            return defaultAsset.GetAsset<U, T, V>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]

        public IResourceAsset GetDefaultAsset() => defaultAsset.GetAsset<U, T, V>();
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IResourceAssetContextInfo GetContext(GUIDUnion guid) => Get(guid).ContextInfo;
    }
}
