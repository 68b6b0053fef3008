/*
 * Keeps mutator defs in an unlockable container with a serialized category. Each def holds its own
 * context info, which GetContext returns by GUID.
 */
using System.Runtime.CompilerServices;
using Client.Player.Interactions;
using Gameplay.Mutators;
using UnityEngine;
using Mutator = Gameplay.Mutators.Mutator;

using Sirenix.Serialization;

namespace ResourceAssets
{
    [CreateAssetMenu(menuName = "CG/Containers/MutatorContainer", fileName = "MutatorContainer")]
    public class MutatorContainer : ResourceAssetContainer<MutatorContainer, Mutator, MutatorDef>, IUnlockableDataContainer, IContextInfoDataContainer
    {
        [SerializeField] public IUnlockableDataContainer.EUnlockCategory category;
        #region IUnlockableDataContainer

        /// <summary>
        /// Exposes the serialized category for the unlockable-container interface.
        /// </summary>
        public IUnlockableDataContainer.EUnlockCategory Category => category;

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IResourceAssetContextInfo GetContext(GUIDUnion guid) => Get(guid).ContextInfo;
    }

    [System.Serializable]
    public class MutatorDef : ResourceAssetDef<Mutator>, IPresentableResourceAsset
    {
        [SerializeField] public ContextInfo contextInfo;

        public bool DisplayAsFirstItem => false;
        public IResourceAssetContextInfo ContextInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => contextInfo;
            // A value that is not a ContextInfo throws InvalidCastException on the cast; null is
            // stored as is.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => contextInfo = (ContextInfo)value;
        }
    }
}
