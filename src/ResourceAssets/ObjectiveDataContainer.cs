/*
 * Holds objective data defs whose context info is the preview variant. The container also keeps
 * preview info for the starting and exiting sectors. Defs sort by objective type and may name a UI
 * document shown for their objective.
 */
using System.Runtime.CompilerServices;
using Client.Player.Interactions;
using SYSALIN.Game.Scenarios;
using UnityEngine.UIElements;

namespace ResourceAssets
{
    [UnityEngine.CreateAssetMenu(menuName = "CG/Containers/ObjectiveDataContainer", fileName = "ObjectiveDataContainer")]
    public class ObjectiveDataContainer : ResourceAssetContainer<ObjectiveDataContainer, ObjectiveData, ObjectiveDataDef>, IContextInfoDataContainer
    {
        public PreviewContextInfo StartingSector;
        public PreviewContextInfo ExitingSector;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IResourceAssetContextInfo GetContext(GUIDUnion guid) => Get(guid).ContextInfo;
    }


    [System.Serializable]
    public class ObjectiveDataDef : ResourceAssetDef<ObjectiveData>, System.IComparable<ObjectiveDataDef>, IPresentableResourceAsset
    {
        [UnityEngine.SerializeField] public PreviewContextInfo contextInfo;
        public ObjectiveType ObjectiveType;
        [UnityEngine.Tooltip("Leave null for no objective specific ui")]
        public VisualTreeAsset EmphasizedUIPrefab;

        /// <summary>
        /// Orders by the ObjectiveType enum value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(ObjectiveDataDef other) => ObjectiveType.CompareTo(other.ObjectiveType);
        public bool DisplayAsFirstItem => false;

        public IResourceAssetContextInfo ContextInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => contextInfo;
            // Only a PreviewContextInfo may be stored; any other ContextInfo type throws on the
            // cast.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => contextInfo = (PreviewContextInfo)value;
        }

        /// <summary>
        /// Typed access to the same field, so callers need not cast the interface property.
        /// </summary>
        public PreviewContextInfo PreviewContextInfo => contextInfo;
            
    }
}
