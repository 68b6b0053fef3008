/*
 * Holds a procedurally built platform: a map of nodes keyed by local position, plus seven
 * initializers that each listen on OnNodeAdded and register a node's contents with the
 * SelectNodesToSpawnWith object made from the seed. SimulateGeneration builds that object,
 * replaces the node map with an empty one, creates the initializers and then raises
 * OnMasterConstructionComplete. It runs after LoadStructure's optional room generation and also on
 * Photon instantiation. Nodes join through AddNode, so initializers only see nodes added after
 * SimulateGeneration has run. OnDestroy disposes the initializers and then Reset drops the map and
 * the callbacks.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Space;
using Gameplay.Atmosphere;
using Gameplay.Carryables;
using Gameplay.Defects;
using Gameplay.Power;
using Gameplay.Ship.VoidJump;
using Gameplay.SpacePlatforms;
using Opsive.UltimateCharacterController.AddOns.Multiplayer.PhotonPun;
using Photon.Pun;
using UI;
using UI.Ping;
using UnityEngine;
using UnityEngine.Serialization;
using System.Runtime.CompilerServices;

public partial class CompositeSpacePlatform : SpaceCraft
{
    /// <summary>
    /// FormerlySerializedAs lets data saved under the old RootNode name still load into this field.
    /// </summary>
    [FormerlySerializedAs("RootNode")] [SerializeField] public CompositeSpacePlatformNode rootNode;
    public int seed;
    
    /// <summary>
    /// This stays null until SimulateGeneration runs. HasNode and GetNode treat null as empty, but
    /// AddNode requires the map to exist.
    /// </summary>
    public Dictionary<uint, CompositeSpacePlatformNode> nodes;

    public CompositeSpacePlatformPowerInitializer         powerInitializer;
    public CompositeSpacePlatformLootInitializer          lootInitializer;
    public CompositeSpacePlatformSharedAggroInitializer   sharedAggroInitializer;
    public CompositeSpacePlatformDefectsInitializer       defectsInitializer;
    public CompositeSpacePlatformPingsInitializer         pingsInitializer;
    public CompositeSpacePlatformContextInfoInitializer contextInfoInitializer;
    public CompositeSpacePlatformAtmosphereInitializer    atmosphereInitializer;
    public bool constructionComplete;

    public int Seed { [MethodImpl(MethodImplOptions.NoInlining)] get => seed; [MethodImpl(MethodImplOptions.NoInlining)] set => seed = value; }
    public bool ConstructionComplete { [MethodImpl(MethodImplOptions.NoInlining)] get => constructionComplete; [MethodImpl(MethodImplOptions.NoInlining)] set => constructionComplete = value; }

    /// <summary>When the master client has generated the wreck structure. AKA runtime init</summary>
    public Action OnMasterConstructionComplete;
    /// <summary>
    /// AddNode raises this after inserting the node, and each initializer's PlatformNodeAdded is
    /// subscribed to it.
    /// </summary>
    public Action<CompositeSpacePlatformNode> OnNodeAdded;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnDestroy()
    {
        powerInitializer?.Dispose();
        lootInitializer?.Dispose();
        defectsInitializer?.Dispose();
        pingsInitializer?.Dispose();
        contextInfoInitializer?.Dispose(); 
        atmosphereInitializer?.Dispose();
        sharedAggroInitializer?.Dispose();
        // Reset runs after the initializers have unsubscribed, and it then clears whatever else is
        // still attached to the callbacks.
        Reset();
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Reset()
    {
        nodes = null;
        OnMasterConstructionComplete = null;
        OnNodeAdded = null;
        SelectNodesToSpawnWith.Reset();
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddNode(CompositeSpacePlatformNode node)
    {
        // Dictionary.Add throws on a duplicate key, so each LocalPosition can be added only once,
        // and listeners are not told about a rejected duplicate.
        nodes.Add(node.LocalPosition, node);
        OnNodeAdded?.Invoke(node);
    }

    /// <summary>
    /// Being async void, callers cannot await this method. SimulateGeneration waits for room
    /// generation when a generator exists and runs at once when there is none.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public async void LoadStructure()
    {
        var pcg = PlatformProceduralGeneration.Instance(this);
        if (pcg != null)
        {
            pcg.CurrentProceduralCompositeWreck = this;

            await pcg.TryGenerateRoomsForCompositeWreck(this);
        }

        SimulateGeneration();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SimulateGeneration()
    {
        SelectNodesToSpawnWith = SelectNodesToSpawn.FromSeed(Seed);
        // Setting the map to null first makes the ??= below always create a fresh empty map, which
        // discards any nodes added earlier.
        nodes = null;
        
        nodes ??= new();
        // Each initializer subscribes in its constructor, so all of them must exist before AddNode
        // is called or they miss that node.
        powerInitializer = new (this);
        lootInitializer = new(this);
        defectsInitializer = new (this);
        pingsInitializer = new(this);
        contextInfoInitializer = new(this);
        atmosphereInitializer = new(this);
        sharedAggroInitializer = new(this);
        
        // This is raised only after the initializers exist, so listeners that add nodes have them
        // processed.
        OnMasterConstructionComplete?.Invoke();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool HasNode(uint position)
    {
        return nodes != null && nodes.ContainsKey(position);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public CompositeSpacePlatformNode GetNode(uint localPosition)
    {
        return nodes != null && nodes.TryGetValue(localPosition, out var node) ? node : null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnPhotonInstantiate(PhotonMessageInfo info)
    {
        // The base Photon setup runs first, and generation is then replayed locally so the
        // network-created instance gets the same map and initializers.
        base.OnPhotonInstantiate(info);
        
        //simulate the generation of the space craft process
        SimulateGeneration();
    }
}
