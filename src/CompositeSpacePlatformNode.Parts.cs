using System.Collections.Generic;
using Gameplay.Atmosphere;
using Gameplay.Defects;
using Gameplay.Loot;
using Gameplay.Power;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Space;
using UI.Ping;

/// <summary>
/// Where the node stands in its platform and the parts it holds, which the platform's initializers
/// set up as the node is added.
/// </summary>
public abstract partial class CompositeSpacePlatformNode
{
    /// <summary>The node's key in its platform's node map.</summary>
    public uint LocalPosition => NodePosition;

    /// <summary>The nodes joined to this one: its parent first, then its children.</summary>
    public IEnumerable<CompositeSpacePlatformNode> TouchingParts
    {
        get
        {
            if (Parent)
                yield return Parent;
            if (Children == null)
                yield break;
            foreach (var child in Children)
            {
                if (child)
                    yield return child;
            }
        }
    }

    public Room[] GetRooms() => GetComponentsInChildren<Room>(true);

    public AbstractInteractable[] GetContextInfoUser() => GetComponentsInChildren<AbstractInteractable>(true);

    public Defect[] GetDefects() => GetComponentsInChildren<Defect>(true);

    public LootSpawnLocation[] GetLootSpawnLocations() => GetComponentsInChildren<LootSpawnLocation>(true);

    public PingableItem[] GetPingableItems() => GetComponentsInChildren<PingableItem>(true);

    public PowerPropagator[] GetPropagators() => GetComponentsInChildren<PowerPropagator>(true);

    public PowerProvider[] GetProviders() => GetComponentsInChildren<PowerProvider>(true);

    public OrbitObject[] GetOrbitObject() => GetComponentsInChildren<OrbitObject>(true);
}
