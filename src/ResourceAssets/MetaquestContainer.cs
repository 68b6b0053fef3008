/*
 * Stores metaquest defs, each holding its context info in a serialized field that GetContext
 * returns by GUID.
 */
using System.Runtime.CompilerServices;
using Client.Player.Interactions;
using UnityEngine;


namespace ResourceAssets
{
    [CreateAssetMenu(menuName = "CG/Containers/MetaquestContainer", fileName = "MetaquestContainer")]
    public class MetaquestContainer : ResourceAssetContainer<MetaquestContainer, Metaquest, MetaquestDef>, IContextInfoDataContainer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IResourceAssetContextInfo GetContext(GUIDUnion guid) => Get(guid).ContextInfo;
    }


    [System.Serializable]
    public partial class MetaquestDef : ResourceAssetDef<Metaquest>, IPresentableResourceAsset
    {
        [UnityEngine.SerializeField] public ContextInfo contextInfo;

        public bool DisplayAsFirstItem => false;
        public IResourceAssetContextInfo ContextInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => contextInfo;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => contextInfo = (ContextInfo)value;
        }
    }
}
