/*
 * Describes one reward pool entry: its context info for presentation and the category chosen for
 * it in the inspector.
 */
using System;
using System.Runtime.CompilerServices;
using Client.Player.Interactions;
using UnityEngine;

namespace ResourceAssets
{
    [Serializable]
    public partial class RewardPoolDef : ResourceAssetDef<RewardPool>, IPresentableResourceAsset
    {
        [SerializeField] public ContextInfo contextInfo = new ContextInfo();
        [SerializeField] public ERewardPoolCategory category;

        public bool DisplayAsFirstItem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => false;
        }

        public IResourceAssetContextInfo ContextInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => contextInfo;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => contextInfo = (ContextInfo)value;
        }

        /// <summary>
        /// The enum is backed by a byte, and Unity stores the numeric value, so renumbering a
        /// member changes what existing assets load as.
        /// </summary>
        public enum ERewardPoolCategory : byte
        {
            Normal = 0,
            Seasonal = 1,
            TimeLimited = 2,
            EarlyAccess = 3,
        }
    }
}
