/*
 * Keeps perk trees and lists a typed reference for each.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using UnityEngine;
using Gameplay.Perks;


namespace ResourceAssets
{
    [CreateAssetMenu(menuName = "CG/Containers/PerkTreeContainer", fileName = "PerkTreeContainer")]
    public partial class PerkTreeContainer : ResourceAssetContainer<PerkTreeContainer, PerkTree, PerkTreeDef>, IContextInfoDataContainer
    {
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<PerkTreeRef> GetPerkRefs()
        {
            // The list is pre-sized to the asset count. Each ref passed to the callback is cast to
            // PerkTreeRef, and the def argument is ignored.
            var vOutput = new List<PerkTreeRef>(Assets.Count);
            ForEachByRefRead((vRef, vDef) =>
                vOutput.Add((PerkTreeRef)vRef)
            );
            return vOutput;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IResourceAssetContextInfo GetContext(GUIDUnion guid) => Get(guid).ContextInfo;
    }
}
