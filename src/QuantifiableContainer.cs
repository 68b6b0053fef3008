/*
 * Asset container that maps Quantifiable resources to QuantifiableDef entries with guid context
 * lookup. It also holds direct references to the Alloy, Biomass, Xp and GenePoint quantifiables,
 * set on the asset.
 */
using ResourceAssets;
using UnityEngine;
using Lore.Codex;
using System.Runtime.CompilerServices;
[CreateAssetMenu(fileName = "QuantifiableContainer", menuName = "CG/Containers/QuantifiableContainer")]
public class QuantifiableContainer : ResourceAssets.ResourceAssetContainer<QuantifiableContainer, Quantifiable, QuantifiableDef>, IContextInfoDataContainer, IResourceAssetContainer
{
    public Quantifiable Alloy, Biomass, Xp, GenePoint;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IResourceAssetContextInfo GetContext(GUIDUnion guid)
    {
        return Get(guid)?.ContextInfo;
    }
}
