using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Grows a composite wreck's node tree from its seed: from the root node outwards, each connection
/// spawns the node its seeded selection picks, placed at the connection under the wreck.
/// </summary>
public class PlatformProceduralGeneration : MonoBehaviour
{
    /// <summary>Stops a tree whose collections keep spawning each other.</summary>
    [SerializeField] public int MaxNodes = 64;

    public CompositeSpacePlatform CurrentProceduralCompositeWreck;

    /// <summary>The generation on the wreck or above it; null when there is none.</summary>
    public static PlatformProceduralGeneration Instance(CompositeSpacePlatform platform)
    {
        return platform ? platform.GetComponentInParent<PlatformProceduralGeneration>() : null;
    }

    /// <summary>Does nothing for a wreck without a root node or whose root already has children.</summary>
    public Task TryGenerateRoomsForCompositeWreck(CompositeSpacePlatform platform)
    {
        var root = platform.rootNode;
        if (!root || (root.Children != null && root.Children.Count > 0))
            return Task.CompletedTask;

        var selection = SelectNodesToSpawn.FromSeed(platform.Seed);
        uint nextPosition = 0;
        root.Platform = platform;
        root.NodePosition = nextPosition++;
        root.Seed = platform.Seed;

        var open = new Queue<CompositeSpacePlatformNode>();
        open.Enqueue(root);
        while (open.Count > 0)
        {
            var node = open.Dequeue();
            node.Children ??= new List<CompositeSpacePlatformNode>();
            if (node.ChildrenConnections == null)
                continue;

            foreach (var connection in node.ChildrenConnections)
            {
                var prefab = selection.SelectNode(connection);
                if (!prefab)
                    continue;
                if (nextPosition >= MaxNodes)
                    return Task.CompletedTask;

                var at = connection.transform;
                var child = Instantiate(prefab, at.position, at.rotation, platform.transform);
                child.Platform = platform;
                child.Parent = node;
                child.NodePosition = nextPosition++;
                child.Seed = selection.Random.Next();
                node.Children.Add(child);
                open.Enqueue(child);
            }
        }

        return Task.CompletedTask;
    }
}
