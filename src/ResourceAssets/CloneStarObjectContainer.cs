/*
 * Keeps clone-star object defs, each carrying its own context info and a preload flag. The
 * container answers context lookups by GUID. It builds the list of references to preload by
 * scanning its assets for that flag. Defs sort by their object's cost.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Client.Player.Interactions;
using SYSALIN;
using UnityEngine;

namespace ResourceAssets
{
    [CreateAssetMenu(menuName = "CG/Containers/CloneStarObjectContainer", fileName = "CloneStarObjectContainer")]
    public partial class CloneStarObjectContainer : ResourceAssetContainer<CloneStarObjectContainer, AbstractCloneStarObject, CloneStarObjectDef>, IContextInfoDataContainer, IPreloadableAssetContainer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IResourceAssetContextInfo GetContext(GUIDUnion guid) => Get(guid).ContextInfo;
        /// <summary>
        /// Gathers a reference for every def flagged for preloading, keeping asset order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<ResourceAssetRef> AssetsToPreload()
        {
            var vAssets = Assets;
            var vOutput = new List<ResourceAssetRef>();

            // An empty container, or one with no flagged defs, yields an empty list rather than
            // null.
            for (int i = 0; i < vAssets.Count; i++)
            {
                // A new ref is built from each flagged def's GUID, so callers get fresh refs
                // rather than the defs themselves.
                if (vAssets[i].PreloadAsset)
                    vOutput.Add(new ResourceAssetRef(vAssets[i].GUID));
            }
            return vOutput;
        }
    }


    [System.Serializable]
    public class CloneStarObjectDef : ResourceAssetDef<AbstractCloneStarObject>, System.IComparable<CloneStarObjectDef>, IPresentableResourceAsset, IPreloadableAsset
    {
        [SerializeField] public ContextInfo contextInfo;
        [SerializeField] public bool preloadAsset;

        public bool DisplayAsFirstItem => false;

        /// <summary>The object's name; empty while the def has none.</summary>
        public string ObjectName => resource != null ? resource.name : string.Empty;

        /// <summary>The runtime type of the object; null while the def has none.</summary>
        public System.Type Type => resource != null ? resource.GetType() : null;
        public IResourceAssetContextInfo ContextInfo
        {
            get => contextInfo;
            // Storing a context info that is not a ContextInfo throws InvalidCastException on the
            // cast; null is stored as is.
            set => contextInfo = (ContextInfo)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(CloneStarObjectDef other)
        {
            // Both defs need a resource. Ascending by cost, so a def costing 10 comes before one
            // costing 25.
            return resource.cost.CompareTo(other.resource.cost);
        }
        public bool PreloadAsset
        {
            get => preloadAsset;
            set => preloadAsset = value;
        }
    }
}
