/*
 * Base for defs of items that can be bought. It stores a serialized purchase sub-category and
 * exposes it, along with a context info property and a display flag, through the purchasable and
 * presentable interfaces.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Serialization;

namespace ResourceAssets
{
    [Serializable]
    public abstract class PurchasableResourceAssetDef<T> : ResourceAssetDef<T>, IPresentableResourceAsset, IPurchasableResourceAssetDef where T : UnityEngine.Object
    {
        /// <summary>
        /// Keeps data saved under the old name Category loading into this field.
        /// </summary>
        [FormerlySerializedAs("Category")]
        [SerializeField] public PurchasableItemSubCategory category;

        /// <summary>
        /// An auto-property is not a Unity-serialized field, so this value is not saved with the
        /// asset; subclasses may override it.
        /// </summary>
        public virtual IResourceAssetContextInfo ContextInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        public bool DisplayAsFirstItem
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
        }

        public PurchasableItemSubCategory Category
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => category;
        }
    }
}
