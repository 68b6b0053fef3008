/*
 * Wraps a PingDefinition as a presentable resource entry with its own serialized context info, and
 * orders defs by the ping's category.
 */
using System;
using System.Runtime.CompilerServices;
using UI.Ping;
using UnityEngine;

namespace ResourceAssets
{
    [Serializable]
    public class PingDefinitionDef : ResourceAssetDef<PingDefinition>, IComparable<PingDefinitionDef>, IPresentableResourceAsset
    {
        [SerializeField] public Client.Player.Interactions.ContextInfo contextInfo = new Client.Player.Interactions.ContextInfo();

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
            set => contextInfo = (Client.Player.Interactions.ContextInfo)value;
        }

        /// <summary>
        /// Orders higher categories first; equal categories compare as equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(PingDefinitionDef other)
        {
            // Example: categories 3 and 1 give -1 here, so the category-3 def comes first in an
            // ascending sort, and 1 against 3 gives 1. Both defs need an Asset, since its category
            // is read directly.
            if (Asset.PingDefinitionCategory > other.Asset.PingDefinitionCategory)
            {
                return -1;
            }

            return Asset.PingDefinitionCategory < other.Asset.PingDefinitionCategory ? 1 : 0;
        }
    }
}
