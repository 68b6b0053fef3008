using System.Runtime.CompilerServices;
using Client.Player.Interactions;
using UnityEngine;
using UnityEngine.Serialization;

namespace ResourceAssets
{
    public partial class CosmeticsResourceAssetDef<T> : ResourceAssetDef<T>, IPresentableResourceAsset, ICosmeticsResourceAssetDef where T : Object
    {
        [SerializeField, FormerlySerializedAs("ContextInfo")]
        public ContextInfo contextInfo;
        public bool DisplayFirstWhenListing;
        public IResourceAssetContextInfo ContextInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => contextInfo;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => contextInfo = (ContextInfo)value;
        }
        public bool DisplayAsFirstItem => DisplayFirstWhenListing;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetIcon(Sprite icon)
        {
            contextInfo.icon = icon;
            MarkContextInfoDirty();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MarkContextInfoDirty()
        {
#if UNITY_EDITOR
            UnityEditor.EditorUtility.SetDirty(contextInfo);
#endif
        }

        public bool HasValidContextInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => contextInfo != null;
        }
    }
}
