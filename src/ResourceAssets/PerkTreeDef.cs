/*
 * Describes one perk-tree resource entry for the asset containers. It holds the serialized context
 * info shown for the entry and the EPerkTree value it stands for, and exposes both through the
 * presentable-asset interface.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Client.Player.Interactions;
using Gameplay.Perks;
using UnityEngine;
using UnityEngine.Serialization;

namespace ResourceAssets
{
    [Serializable]
    public class PerkTreeDef : ResourceAssetDef<PerkTree>, IPresentableResourceAsset
    {
        /// <summary>
        /// FormerlySerializedAs lets assets saved under the old name ContextInfo load into this
        /// field.
        /// </summary>
        [FormerlySerializedAs("ContextInfo")]
        [SerializeField] public ContextInfo contextInfo = new ContextInfo();
        [SerializeField] public EPerkTree perkTree;

        public IResourceAssetContextInfo ContextInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => contextInfo;
            // The cast passes null but throws InvalidCastException for any other
            // IResourceAssetContextInfo type.
            [MethodImpl(MethodImplOptions.NoInlining)] set => contextInfo = (ContextInfo)value;
        }

        /// <summary>
        /// With no setter or initializer this reads false.
        /// </summary>
        public bool DisplayAsFirstItem
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
        }
    }
}
