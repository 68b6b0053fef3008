/*
 * Keeps perk buff defs, each holding its own serialized context info, and returns that info for a
 * GUID through GetContext.
 */
using System.Runtime.CompilerServices;
using Client.Player.Interactions;
using Gameplay.Perks;
using UnityEngine;

namespace ResourceAssets
{
    [CreateAssetMenu(menuName = "CG/Containers/PerkBuffContainer", fileName = "PerkBuffContainer")]
    public class PerkBuffContainer : ResourceAssetContainer<PerkBuffContainer, PerkBuff, PerkBuffDef>, IContextInfoDataContainer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IResourceAssetContextInfo GetContext(GUIDUnion guid) => Get(guid).ContextInfo;
    }

    [System.Serializable]
    public class PerkBuffDef : ResourceAssetDef<PerkBuff>, IPresentableResourceAsset
    {
        #region IPresentableResourceAsset

        [UnityEngine.SerializeField] public ContextInfo contextInfo;

        public bool DisplayAsFirstItem => false;
        /// <summary>
        /// A value that is not a ContextInfo throws InvalidCastException on the cast; null is
        /// stored as is.
        /// </summary>
        public IResourceAssetContextInfo ContextInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => contextInfo;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => contextInfo = (ContextInfo)value;
        }

        #endregion
    }
}
