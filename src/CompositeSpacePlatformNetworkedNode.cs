/*
 * A platform node created over Photon. On instantiation it finds its platform and a touching node,
 * then after a fixed delay adds itself to the platform's node map, which runs every initializer
 * subscribed to OnNodeAdded for it. The delay is a timed wait, not a signal from generation. If
 * the node or the platform is destroyed while waiting, the add is skipped.
 */
using System.Linq;
using SYSALIN.Space;
using Photon.Pun;
using UnityEngine;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

public class CompositeSpacePlatformNetworkedNode : CompositeSpacePlatformNode, IPunInstantiateMagicCallback
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPhotonInstantiate(PhotonMessageInfo info)
    {
        // GetComponentInParent also checks this node's own GameObject. If no platform is found,
        // Platform stays null and the delayed add does nothing.
        var compositeWreck  = GetComponentInParent<CompositeSpacePlatform>();
        var parentComponent = TryFindParentNode();
        Platform = compositeWreck;
        TryFinalizeConstruction(parentComponent);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDestroy()
    {
        // The loot initializer is the platform's shared one, so it is released only when the platform dies.
        if (Platform && Platform.IsDead)
            Platform.lootInitializer?.Dispose();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public CompositeSpacePlatformNode TryFindParentNode()
    {
        // The first touching part is taken. When there is none, an error is logged and null is
        // returned, but construction still goes ahead.
        var scene = TouchingParts.FirstOrDefault();
        if (!scene)
        {
            Debug.LogError($"Could not find parent node for platform node at {LocalPosition}");
            return null;
        }

        var parent = Parent;
        if (!parent)
        {
            Debug.LogError($"Could not find sister node for platform {LocalPosition}-{Parent}");
            return null;
        }

        // This yields null when the touching part has no networked node component.
        return scene.GetComponent<CompositeSpacePlatformNetworkedNode>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void TryFinalizeConstruction(CompositeSpacePlatformNode possibleParentNode)
    {
        FinalizeConstruction(possibleParentNode);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public async void FinalizeConstruction(CompositeSpacePlatformNode parentNode)
    {
        // Waits 2 s for the platform's generation, then joins the platform's node map.
        await Task.Delay(2000);
        // Unity's overloaded bool check is used here because the node or the platform may have
        // been destroyed during the await.
        if (this && Platform)
            Platform.AddNode(this);
    }
}
